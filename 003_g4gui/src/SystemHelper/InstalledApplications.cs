using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace g4gui.SystemHelper
{
    /// <summary>
    /// The applications of this Windows user: the shortcuts in the user's and the common Start
    /// Menu programs.
    /// </summary>
    public class InstalledApplications
    {
        public class AppInfo
        {
            public string Name { get; set; }
            public string Path { get; set; }

            /// <summary>
            /// The quoted shortcut path, as an AppExec line runs it.
            /// </summary>
            public string GetExecString()
            {
                return "\"" + Path + "\"";
            }
        }

        public static List<AppInfo> GetApps()
        {
            List<AppInfo> apps = new List<AppInfo>();
            foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.Programs, Environment.SpecialFolder.CommonPrograms })
            {
                string path = Environment.GetFolderPath(folder);
                if (path.Length == 0 || !Directory.Exists(path))
                    continue;

                foreach (string shortcut in Directory.EnumerateFiles(path, "*.lnk", SearchOption.AllDirectories))
                {
                    apps.Add(new AppInfo { Name = System.IO.Path.GetFileNameWithoutExtension(shortcut), Path = shortcut });
                }
            }
            return apps.GroupBy(x => x.Name).Select(x => x.First()).OrderBy(x => x.Name).ToList();
        }
    }
}
