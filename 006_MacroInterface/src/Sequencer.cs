/*
 * Wraps a native macro sequencer from Macro.dll through cdecl P/Invoke calls. Create must run
 * first so the instance pointer is set, because the other instance methods pass that pointer to
 * the native side. Loading a script takes two passes over the same stream: one to size the macro
 * and one to add its lines.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace MacroInterface
{
    public class Sequencer
    {
        /// <summary>
        /// Native sequencer pointer, zero until Create runs and still held after Delete.
        /// </summary>
        private IntPtr m_Instance;

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl)]
        extern private static IntPtr MacroSequencer_Create();

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl)]
        extern private static int MacroSequencer_Delete(IntPtr value);

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        extern private static IntPtr MacroSequencer_AddFile(IntPtr value, string str);

        /// <summary>
        /// Script lines are marshalled as ANSI, while macro names go across as UTF-16.
        /// </summary>
        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        extern private static int MacroSequencer_AddLine(IntPtr value, IntPtr macro, string line);

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        extern private static int MacroSequencer_GetMacroId(IntPtr ptr);

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl)]
        extern private static void MacroSequencer_ExecuteMacroId(IntPtr value, int id);

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        extern private static IntPtr MacroSequencer_CreateNewMacro(IntPtr value, string str, int actionCount);

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        extern private static int MacroSequencer_GetActionCount(IntPtr value, string newLine);

        [DllImport("Macro.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        extern private static int MacroSequencer_ClearAll(IntPtr value);

        public void Create() { m_Instance = MacroSequencer_Create(); }
        public void Delete() { MacroSequencer_Delete(m_Instance); }

        public IntPtr AddFile(StreamReader stream, string name = null)
        {
            string line = null;
            int ActionCount = 0;
            // First pass sums the per-line action counts, so lines worth 2, 0 and 3 give 5, which
            // sizes the new macro.
            while ((line = stream.ReadLine()) != null)
            {
                ActionCount += MacroSequencer_GetActionCount(m_Instance, line);
            }
            IntPtr Handle = MacroSequencer_CreateNewMacro(m_Instance, name, ActionCount);
            // The reader buffers ahead, so its buffer is dropped before the base stream is
            // rewound, and the stream must be seekable.
            stream.DiscardBufferedData();
            stream.BaseStream.Seek(0, SeekOrigin.Begin);

            // Second pass sends each line to the native macro through its handle.
            while ((line = stream.ReadLine()) != null)
            {
                ActionCount += MacroSequencer_AddLine(m_Instance, Handle, line);
            }
            return Handle;
        }

        public IntPtr AddFile(string file)
        {
            using (StreamReader stream = new StreamReader(file))
            {
                // The file path becomes the macro name.
                return AddFile(stream, file);
            }
        }

        /// <summary>
        /// Takes a macro handle from AddFile, not the sequencer instance.
        /// </summary>
        public int GetMacroId(IntPtr ptr) { return MacroSequencer_GetMacroId(ptr); }
        public void ExecuteMacroId(int id) { MacroSequencer_ExecuteMacroId(m_Instance, id); }
        public void ClearAll() { MacroSequencer_ClearAll(m_Instance); }
    }
}
