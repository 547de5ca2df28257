/*
 * Drives the editor for custom wheel functions, each backed by a script text file under
 * MacroEntry.kScriptSearchFolder. Choosing an index loads that entry's name, script text and
 * function page into the editable properties. Page 0 is a keyboard macro recorded as Down/Up
 * lines, and page 1 is an app launch whose script is one "AppExec <path>" line kept in step with
 * AppLaunchPath and SelectedAppIndex. Adding, updating and removing entries write or delete script
 * files and change CustomEntries. Property setters raise HasUnsavedChanges as side effects, so
 * loading code resets the flag after it finishes.
 */
using g4gui.MacroLibrary;
using g4gui.Resources;
using g4gui.SystemHelper;
using static g4gui.SystemHelper.InstalledApplications;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace g4gui.ViewModels
{
    public class CustomWheelFunctionViewModel : BindableBase, IDataErrorInfo
    {
        #region Members
        /// <summary>
        /// Keys currently held while recording; AddKeyDown skips a key already listed so
        /// auto-repeat keydowns do not append duplicate Down lines.
        /// </summary>
        List<Key> ActiveKeys;
        private ObservableCollection<CustomWheelEntryViewModel> _CustomEntries;
        private ObservableCollection<AppInfo> _installedApps;
        private CustomWheelEntryViewModel _SelectedEntry;
        private int _SelectedIndex;
        private int _SelectedAppIndex;

        private string _DisplayName;
        private int _FunctionPage;
        private Visibility _KeyboardMacroVisibility;
        private Visibility _AppLaunchVisibility;
        private Visibility _DetailsPanelVisibility;

        private string _ScriptContent;
        private string _AppScriptContent;
        private string _AppLaunchPath;

        private bool _IsRecording;
        private string _RecordButtonString;
        private string _RecordButtonIcon;
        private object _RecordIconColour;

        private bool _hasUnsavedChanges;
        #endregion

        #region Properties
        public ObservableCollection<CustomWheelEntryViewModel> CustomEntries
        {
            get { return _CustomEntries; }
            set { SetProperty(ref _CustomEntries, value); }
        }

        public ObservableCollection<AppInfo> InstalledApps
        {
            get { return _installedApps; }
            set { SetProperty(ref _installedApps, value); }
        }

        public CustomWheelEntryViewModel SelectedEntry
        {
            get { return _SelectedEntry; }
            set { SetProperty(ref _SelectedEntry, value); }
        }

        /// <summary>
        /// UpdatePreviewFromSource runs even when the value is unchanged, so re-assigning the same
        /// index reloads from disk, which UpdateFunction and ClearUnsavedChanges depend on. Setting
        /// -1, or any index while the list is empty, collapses the details panel.
        /// </summary>
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                SetProperty(ref _SelectedIndex, value);
                UpdatePreviewFromSource(); 
                
                if(_SelectedIndex >= 0 && CustomEntries.Count > 0)
                { DetailsPanelVisibility = Visibility.Visible; }
                else
                { DetailsPanelVisibility = Visibility.Collapsed; }

            }
        }

        /// <summary>
        /// Negative values, such as -1 from a cleared list selection, are dropped and the previous
        /// app stays selected; the preview is only rebuilt on a real change.
        /// </summary>
        public int SelectedAppIndex
        {
            get { return _SelectedAppIndex; }
            set
            {
                if (value >= 0)
                {
                    if (SetProperty(ref _SelectedAppIndex, value))
                    {
                        UpdatePreviewTemporary();
                    }
                }
            }
        }

        /// <summary>
        /// A name that fails validation is not stored, so the property keeps its previous value.
        /// </summary>
        public string DisplayName
        {
            get { return _DisplayName; }
            set 
            {
                if (ValidateDisplayName(value))
                {
                    SetProperty(ref _DisplayName, value); 

                }
            }
        }

        /// <summary>
        /// Only 0 shows the macro panel; every other value shows the app launch panel.
        /// </summary>
        public int FunctionPage
        {
            get { return _FunctionPage; }
            set 
            {
                SetProperty(ref _FunctionPage, value);

                if(value == 0)
                {
                    KeyboardMacroVisibility = Visibility.Visible;
                    AppLaunchVisibility = Visibility.Collapsed;
                }
                else
                {
                    KeyboardMacroVisibility = Visibility.Collapsed;
                    AppLaunchVisibility = Visibility.Visible;
                }
           
            }
        }

        public Visibility KeyboardMacroVisibility
        {
            get { return _KeyboardMacroVisibility; }
            set { SetProperty(ref _KeyboardMacroVisibility, value); }
        }

        public Visibility AppLaunchVisibility
        {
            get { return _AppLaunchVisibility; }
            set { SetProperty(ref _AppLaunchVisibility, value); }
        }

        public Visibility DetailsPanelVisibility
        {
            get { return _DetailsPanelVisibility; }
            set { SetProperty(ref _DetailsPanelVisibility, value); }
        }

        /// <summary>
        /// Adds a null check in front of ValidateDisplayName, so both null and "" give false.
        /// </summary>
        public bool IsValidName(string name)
        {
            //short-circuit if null/empty
            if(name == null)
            { return false; }
            if(name.Length == 0)
            { return false; }
            
            return ValidateDisplayName(name);
        }

        /// <summary>
        /// The name becomes a file name (name + ".txt"), so the characters Windows forbids in file
        /// names are rejected; for example "a:b" gives false.
        /// </summary>
        public bool ValidateDisplayName(string name)
        {
            List<char> invalids = new List<char>() { '/', '\\', '*', '"', '|', '?', ':', '<', '>' };
            bool result = true;

            foreach (char letter in invalids)
            {
                if (name.Contains(letter))
                {
                    result = false;
                }
            }

            if(name.Length == 0)
            { result = false; }

            return result;
        }

        /// <summary>
        /// Only a real change marks unsaved changes; loading a script also lands here, which is why
        /// loaders clear the flag afterwards.
        /// </summary>
        public string ScriptContent
        {
            get { return _ScriptContent; }
            set 
            {
                if(SetProperty(ref _ScriptContent, value))
                {
                    SetUnsavedChanges();
                }
            }

        }

        public string AppScriptContent
        {
            get { return _AppScriptContent; }
            set { SetProperty(ref _AppScriptContent, value); }
        }

        /// <summary>
        /// On page 1 a changed path rewrites ScriptContent, which in turn marks unsaved changes.
        /// </summary>
        public string AppLaunchPath
        {
            get { return _AppLaunchPath; }
            set 
            {
                if (SetProperty(ref _AppLaunchPath, value))
                {
                    UpdateScriptContent();
                    SetUnsavedChanges();
                }
            }

        }
      
        /// <summary>
        /// The button label, glyph and colour are reset even if the value is unchanged; stopping
        /// clears ActiveKeys so keys still held at stop do not block them in the next recording.
        /// </summary>
        public bool IsRecording
        {
            get { return _IsRecording; }
            set 
            {
                SetProperty(ref _IsRecording, value);
                if(value == true)
                {
                    RecordButtonString = DisplayStrings.StopLabel;
                    RecordButtonIcon = $"{RecordStateGlyphLookup[1]}";
                    RecordIconColour = Brushes.Black;
                }
                else
                {
                    RecordButtonString = DisplayStrings.RecordLabel;
                    RecordButtonIcon = $"{RecordStateGlyphLookup[0]}";
                    RecordIconColour = Brushes.Red;
                    ActiveKeys.Clear();
                }
            
            }
        }

        public string RecordButtonString
        {
            get { return _RecordButtonString; }
            set { SetProperty(ref _RecordButtonString, value); }
        }

        

        public string RecordButtonIcon
        {
            get { return _RecordButtonIcon; }
            set { SetProperty(ref _RecordButtonIcon, value); }
        }

        public object RecordIconColour
        {
            get { return _RecordIconColour; }
            set { SetProperty(ref _RecordIconColour, value); }
        }

        /// <summary>
        /// Index 0 is shown while idle and index 1 while recording.
        /// </summary>
        public static char[] RecordStateGlyphLookup = new char[]
            {
                '\uF192',   //DotCircle
                '\uF28D'    //StopButton
            };

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the same message for every column, and a null DisplayName counts as valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                bool validName = DisplayName == null || ValidateDisplayName(DisplayName);

                if(!validName)
                { return "Invalid char"; }

                return null;

            }
        }

        public bool HasUnsavedChanges
        {
            get { return _hasUnsavedChanges; }
            set { SetProperty(ref _hasUnsavedChanges, value); }
        }

        #endregion

        /// <summary>
        /// ActiveKeys must exist before IsRecording is set, because the false branch of that setter
        /// clears it; FunctionPage = 0 also sets the initial panel visibilities.
        /// </summary>
        public CustomWheelFunctionViewModel()
        {
            CustomEntries = new ObservableCollection<CustomWheelEntryViewModel>();
            InstalledApps = new ObservableCollection<AppInfo>();   
            ActiveKeys = new List<Key>();
            IsRecording = false;
            FunctionPage = 0;
            UpdateApplicationList();
        }
        
        public void UpdateApplicationList()
        {
            InstalledApps = new ObservableCollection<AppInfo>(InstalledApplications.GetApps());
        }

        /// <summary>
        /// A null path maps to index 0. Matching is by substring of each app's exec string, so
        /// "foo.exe" matches any exec string containing it. First throws when nothing matches,
        /// which is caught and turned into -1.
        /// </summary>
        public int GetAppIndex(string execPath)
        {
            if(execPath == null)
            { return 0; }

            try
            {
                AppInfo app = InstalledApps.First(x => x.GetExecString().Contains(execPath));

                if (app != null)
                {
                    return InstalledApps.IndexOf(app);
                }
            }
            catch(Exception)
            { return -1; }

            return -1;
        }

        /// <summary>
        /// Splitting on '\r' and '\n' separately leaves empty lines between CRLF pairs, which fail
        /// the prefix test harmlessly. The first line beginning "AppExec " wins, so "AppExec
        /// foo.exe" gives "foo.exe"; with no such line the result is null.
        /// </summary>
        public string GetAppExecFromScript(string content)
        {
            var lines = content.Split(new char[] { '\r', '\n' });

            foreach(string s in lines)
            {
                if(s.StartsWith("AppExec "))
                {
                    string execPath = s.Substring("AppExec ".Length);
                    return execPath;
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the temporary information with the current selected index.
        /// </summary>
        public void UpdatePreviewFromSource()
        {
            // Assigning AppLaunchPath and SelectedAppIndex fires their setters, which can rewrite
            // ScriptContent and mark unsaved changes, so HasUnsavedChanges is reset last. If the
            // file is missing, or the script has no AppExec line, the fields keep the values from
            // the previous selection, and GetAppIndex then looks up that earlier path.
            if (SelectedIndex >= 0 && SelectedIndex <= CustomEntries.Count - 1)
            {
                SelectedEntry = CustomEntries[SelectedIndex];
                DisplayName = SelectedEntry.Name;

                string path = MacroEntry.kScriptSearchFolder + SelectedEntry.ScriptPath;

                if (File.Exists(path))
                {
                    ScriptContent = File.ReadAllText(path);
                    FunctionPage = SelectedEntry.GetFunctionType();

                    string execPath = GetAppExecFromScript(ScriptContent);

                    if (execPath != null)
                    {
                        AppLaunchPath = execPath;
                    }
                    
                    int appIndex = GetAppIndex(AppLaunchPath);


                    if (appIndex >= 0)
                    {
                        SelectedAppIndex = appIndex;
                    }

                }

                HasUnsavedChanges = false;

            }


        }

        /// <summary>
        /// This will update temporary information without committing changes to the selected index.
        /// </summary>
        public void UpdatePreviewTemporary()
        {
            // Only page 1 acts: it swaps the path for the exec string of the selected installed
            // app and regenerates the script; page 0 leaves a recorded macro untouched.
            int pageType = this.FunctionPage;

            switch (pageType)
            {
                case 0:
                    break;
                case 1:
                    string appExec = GetAppExecFromScript(ScriptContent);

                    if(SelectedAppIndex >= 0 && SelectedAppIndex <= InstalledApps.Count -1)
                    {
                        AppLaunchPath = InstalledApps[SelectedAppIndex].GetExecString();
                        UpdateScriptContent();
                    }

                 
                    break;
             
            }

        }

        /// <summary>
        /// Updates just the visible contents. E.G. customLabel text, and Script Content.
        /// </summary>
        public void UpdatePreview()
        {
            // Unlike UpdatePreviewFromSource, this leaves the app path and the unsaved flag alone,
            // and a failed read is swallowed so fields keep their earlier values.
            if (SelectedIndex >= 0 && SelectedIndex <= CustomEntries.Count - 1)
            {
                SelectedEntry = CustomEntries[SelectedIndex];
                DisplayName = SelectedEntry.Name;

                try
                {
                    ScriptContent = File.ReadAllText(MacroEntry.kScriptSearchFolder + SelectedEntry.ScriptPath);
                    FunctionPage = SelectedEntry.GetFunctionType();
                }
                catch(Exception)
                {
                    //current selectedindex does not exist. Probably because of delete operation
                }
               

            }
        }

        /// <summary>
        /// Page 1 replaces the whole script with a single AppExec line; page 0 is skipped so a
        /// recorded macro is never overwritten.
        /// </summary>
        public void UpdateScriptContent()
        {
            int pageType = this.FunctionPage;

            switch (pageType)
            {
                case 0:
                    break;
                case 1:
                    ScriptContent = $"AppExec {AppLaunchPath}";
                    break;
            }

        }

        /// <summary>
        /// WriteAllText creates the file or overwrites an existing one with the same name.
        /// </summary>
        public void CreateScriptFileFromScriptContents(string contents, string outfileName)
        {
            File.WriteAllText(MacroEntry.kScriptSearchFolder + outfileName, contents);

        }

        public void SetUnsavedChanges()
        {
            HasUnsavedChanges = true;
        }

        public void ClearUnsavedChanges()
        {
            //Restore previous values by using current selectedIndex.
            UpdatePreviewFromSource();
            HasUnsavedChanges = false;
        }

        /// <summary>
        /// The current page decides the icon code and the starting script. Selecting the last index
        /// afterwards loads the new entry back; for example, with three entries the new one lands
        /// at index 3.
        /// </summary>
        public void AddNewFunction(string name)
        {
            string fileName = name + ".txt";
            int icon = FunctionPage == 0 ? 59237 : 59222;
            string scriptContents = FunctionPage == 0 ? "" : "AppExec ";

            CreateScriptFileFromScriptContents(scriptContents, fileName);

            CustomWheelEntryViewModel entry = new CustomWheelEntryViewModel(name, fileName, icon, DisplayStrings.CustomLabel);
            CustomEntries.Add(entry);

            SelectedIndex = CustomEntries.Count - 1;

        }

        /// <summary>
        /// The old file is deleted before the new one is written, so a rename leaves no stale file;
        /// with the name unchanged the same file is simply deleted and rewritten. SelectedIndex
        /// must be a valid index here. Re-assigning it at the end reruns UpdatePreviewFromSource,
        /// which reloads the written file and clears the unsaved flag.
        /// </summary>
        public void UpdateFunction()
        {
            //First, remove old entry if it exists at <SelectedIndex>
            string oldPath = MacroEntry.kScriptSearchFolder + CustomEntries[SelectedIndex].ScriptPath;

            if (File.Exists(oldPath))
            {
                File.Delete(oldPath);
            }                  

            //Create new & acutalize entry.
            string fileName = DisplayName + ".txt";
            CreateScriptFileFromScriptContents(ScriptContent, fileName);
          
            int icon = FunctionPage == 0 ? 59237 : 59222;

            CustomWheelEntryViewModel entry = new CustomWheelEntryViewModel(DisplayName, fileName, icon, DisplayStrings.CustomLabel);

            int keepIndex = SelectedIndex;
            CustomEntries[SelectedIndex] = entry;
            SelectedIndex = keepIndex;
        }

        /// <summary>
        /// Removes the currently selected wheel entry.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveIndex(int index)
        {            
            // Works on SelectedIndex. After RemoveAt, UpdatePreview loads whichever entry now sits
            // at that index; removing the last entry leaves the index past the end, so nothing
            // reloads.
            if (SelectedIndex >= 0 && SelectedIndex <= (CustomEntries.Count - 1))
            {
                string filePath = MacroEntry.kScriptSearchFolder + CustomEntries[SelectedIndex].ScriptPath;

                if(File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                CustomEntries.RemoveAt(SelectedIndex);
                UpdatePreview();

            }

         }

        /// <summary>
        /// The setter only regenerates the script on a change, so the explicit call rebuilds it
        /// even when the path is the same.
        /// </summary>
        public void SetNewAppLaunchPath(string newPath)
        {
            AppLaunchPath = newPath;
            UpdateScriptContent();
        }

        /// <summary>
        /// The key leaves ActiveKeys before the map check, so unmapped keys are still released;
        /// each append goes through the ScriptContent setter and marks unsaved changes.
        /// </summary>
        internal void AddKeyUp(KeyEventArgs e)
        {
            {
                //Remove all instances of key if it exists
                ActiveKeys.RemoveAll(x => (x == e.Key));
              
                //lookup scriptCode value for keyup event & lookup map
                string keyString = KeyToScriptMap.GetScriptString(e.Key);

                if(keyString == "")
                { return; } //ignore no map entries

                ScriptContent += "Up ";
                ScriptContent += keyString;
                ScriptContent += "\n";
            }

        }

        /// <summary>
        /// Pressing and releasing one mapped key appends a Down line here and then an Up line in
        /// AddKeyUp, both carrying the same script string.
        /// </summary>
        internal void AddKeyDown(KeyEventArgs e)
        {
            {
                //ignore already existing keys.
                if (ActiveKeys.Contains(e.Key))
                { return; }

                //lookup scriptCode value for keydown event & lookup map
                string keyString = KeyToScriptMap.GetScriptString(e.Key);

                if (keyString == "")
                { return; } //ignore no map entries

                ActiveKeys.Add(e.Key);
                ScriptContent += "Down ";
                ScriptContent += keyString;
                ScriptContent += "\n";
            }

        }
    }
}
