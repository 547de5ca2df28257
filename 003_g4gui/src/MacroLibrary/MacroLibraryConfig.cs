using System;
using System.IO;
using System.Linq;
using g4gui.Resources;

namespace g4gui.MacroLibrary
{
    /// <summary>
    /// The macro library file, kept with csutils' TOML file class as the driver config is:
    /// [Library] with its [[Library.Macro]] entries.
    /// </summary>
    public class MacroLibraryConfig
    {
        public class MacroDatabase
        {
            public MacroLibrarySection Library { get; set; } = new MacroLibrarySection();
        }

        public class MacroLibrarySection
        {
            public MacroEntry[] Macro { get; set; } = new MacroEntry[0];
        }

        private static readonly string kLibraryFile = string.Concat(App.SettingsFolder, "MacroLibrary.toml");

        private readonly csutils.TomlConfigFile tomlFile = new csutils.TomlConfigFile();

        public MacroDatabase database { get; set; }

        /// <summary>
        /// Reads the library file; without one, the library starts empty. The script folder is
        /// made if it is missing.
        /// </summary>
        public MacroLibraryConfig()
        {
            Directory.CreateDirectory(MacroEntry.kScriptSearchFolder);
            try
            {
                database = tomlFile.ParseClass<MacroDatabase>(kLibraryFile);
            }
            catch (Exception)
            {
                database = new MacroDatabase();
            }
        }

        /// <summary>
        /// Writes the library to path, or to its own file when path is null.
        /// </summary>
        public void Save(string path)
        {
            tomlFile.Save(database, path ?? kLibraryFile);
        }

        public MacroEntry[] GetCustomEntries()
        {
            return database.Library.Macro.Where(x => x.Category == DisplayStrings.CustomLabel).ToArray();
        }
    }
}
