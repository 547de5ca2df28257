using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Tests
{
    /// <summary>
    /// The files through which the native stand-ins talk to the tests. Their variables are set in
    /// the native environment, which the stand-ins read, once before any test runs.
    /// </summary>
    public static class NativeStubs
    {
        public static readonly string ForegroundFile = Path.Combine(Path.GetTempPath(), "g4tests-foreground-" + Environment.ProcessId);
        public static readonly string PlayFile = Path.Combine(Path.GetTempPath(), "g4tests-played-" + Environment.ProcessId);

        [DllImport("libc", CharSet = CharSet.Ansi)]
        static extern int setenv(string name, string value, int overwrite);

        [ModuleInitializer]
        internal static void SetVariables()
        {
            setenv("USER32_FOREGROUND_FILE", ForegroundFile, 1);
            setenv("MACRO_PLAY_FILE", PlayFile, 1);
        }
    }
}
