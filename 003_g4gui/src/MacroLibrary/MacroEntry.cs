using System;

namespace g4gui.MacroLibrary
{
    /// <summary>
    /// A macro of the library: its name, its script file under kScriptSearchFolder, its icon glyph
    /// and its category.
    /// </summary>
    public class MacroEntry
    {
        public static readonly string kScriptSearchFolder = string.Concat(App.SettingsFolder, @"Scripts\");

        public string Name { get; set; }
        public string ScriptPath { get; set; }
        public int Icon { get; set; }
        public string Category { get; set; }

        public MacroEntry()
        {
        }

        public MacroEntry(string name, string scriptPath, int icon, string category)
        {
            Name = name;
            ScriptPath = scriptPath;
            Icon = icon;
            Category = category;
        }
    }
}
