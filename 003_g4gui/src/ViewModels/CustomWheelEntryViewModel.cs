using g4gui.MacroLibrary;

namespace g4gui.ViewModels
{
    /// <summary>
    /// A custom wheel function in the list: its macro library entry and the command that removes
    /// it.
    /// </summary>
    public class CustomWheelEntryViewModel
    {
        public string Name { get; set; }
        public string ScriptPath { get; set; }
        public int Icon { get; set; }
        public string Category { get; set; }
        public RelayCommand RemoveCmd { get; set; }

        public CustomWheelEntryViewModel(MacroEntry entry)
            : this(entry.Name, entry.ScriptPath, entry.Icon, entry.Category)
        {
        }

        public CustomWheelEntryViewModel(string name, string fileName, int icon, string category)
        {
            Name = name;
            ScriptPath = fileName;
            Icon = icon;
            Category = category;
        }

        /// <summary>
        /// 0 for a keyboard macro, 1 for an app launcher, as CustomWheelFunctionViewModel's
        /// FunctionPage numbers them; AddNewFunction gives an app launcher the icon 59222.
        /// </summary>
        public int GetFunctionType()
        {
            return Icon == 59222 ? 1 : 0;
        }
    }
}
