using CLI;
using g4gui.Config;
using g4gui.Resources;
using MacroInterface;
using Radial_gui;
using RadialMenu.Defaults;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace g4gui.MacroLibrary
{
    /// <summary>
    /// A wheel built from the driver config's RadialMenu section, and the library of contents it
    /// can hold: the built-in functions and the macro library's entries, each playing its script
    /// through the macro engine.
    /// </summary>
    public class RadialMenuManager
    {
        /// <summary>
        /// The built-in functions by label, as Config.RadialMenu's defaults name them: their icon
        /// glyph and script.
        /// </summary>
        private static readonly Dictionary<string, Tuple<int, string>> BuiltInFunctions = new Dictionary<string, Tuple<int, string>>()
        {
            { DisplayStrings.CopyLabel, Tuple.Create(0xE8C8, "Down LCtrl\nDown C\nUp C\nUp LCtrl") },
            { DisplayStrings.PasteLabel, Tuple.Create(0xE77F, "Down LCtrl\nDown V\nUp V\nUp LCtrl") },
            { DisplayStrings.SelectAllLabel, Tuple.Create(0xE8B3, "Down LCtrl\nDown A\nUp A\nUp LCtrl") },
            { DisplayStrings.NotepadLabel, Tuple.Create(0xE70F, "AppExec notepad.exe") },
            { DisplayStrings.UndoLabel, Tuple.Create(0xE7A7, "Down LCtrl\nDown Z\nUp Z\nUp LCtrl") },
            { DisplayStrings.RedoLabel, Tuple.Create(0xE7A6, "Down LCtrl\nDown Y\nUp Y\nUp LCtrl") },
            { DisplayStrings.ScreenshotLabel, Tuple.Create(0xE722, "Down LGui\nDown LShift\nDown S\nUp S\nUp LShift\nUp LGui") },
            { DisplayStrings.StickyNotesLabel, Tuple.Create(0xE70B, "AppExec explorer.exe shell:AppsFolder\\Microsoft.MicrosoftStickyNotes_8wekyb3d8bbwe!App") },
        };

        private readonly CommandFactory m_commandFactory;
        private readonly RadialPopup m_radialPopup = new RadialPopup();

        public MacroLibraryConfig macroLibCfg { get; }
        public List<MenuContent> contentLibrary { get; private set; }

        /// <summary>
        /// With a gesture engine, the wheel opens at the pointer whenever the driver reports the
        /// on-screen ring action.
        /// </summary>
        public RadialMenuManager(GestureEngine engine)
        {
            Sequencer sequencer = new Sequencer();
            sequencer.Create();
            m_commandFactory = new CommandFactory(sequencer);
            macroLibCfg = new MacroLibraryConfig();
            UpdateContentLibrary();

            foreach (RadialEntry entry in DriverConfigInterface.GetConfig().RadialMenu.Entries)
            {
                MenuContent content = contentLibrary.Find(x => x.DisplayText == entry.Label);
                if (content != null)
                    m_radialPopup.AddMenuContent(content);
            }

            if (engine != null)
            {
                engine.ActionReported += (sender, action) =>
                {
                    if (action == Configuration.eActions.ONPEN_RING)
                        Application.Current?.Dispatcher.BeginInvoke(new Action(m_radialPopup.Open));
                };
            }
        }

        public RadialPopup GetRadialPopup()
        {
            return m_radialPopup;
        }

        /// <summary>
        /// Builds the library again, so that it holds the macro library's entries and their
        /// scripts as they are now.
        /// </summary>
        public void UpdateContentLibrary()
        {
            List<MenuContent> library = new List<MenuContent>();
            foreach (RadialEntry entry in new Config.RadialMenu().defaultCfg)
            {
                Tuple<int, string> function = BuiltInFunctions[entry.Label];
                using (StreamReader script = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(function.Item2))))
                    library.Add(CreateContent(entry.Label, function.Item1, DisplayStrings.SystemLabel, script));
            }

            foreach (MacroEntry macro in macroLibCfg.database.Library.Macro)
            {
                string path = MacroEntry.kScriptSearchFolder + macro.ScriptPath;
                if (!File.Exists(path))
                    continue;

                using (StreamReader script = new StreamReader(path))
                    library.Add(CreateContent(macro.Name, macro.Icon, macro.Category, script));
            }
            contentLibrary = library;
        }

        /// <summary>
        /// Removes every macro that the libraries built so far loaded into the engine: their
        /// contents play nothing after it.
        /// </summary>
        public void ClearAllMacros()
        {
            m_commandFactory.ClearAllMacros();
        }

        private MenuContent CreateContent(string label, int glyph, string category, StreamReader script)
        {
            MenuContent content = new MenuContent(label, CreateIcon(glyph), m_commandFactory.CreateMacroCommand(script));
            content.Category = category;
            return content;
        }

        /// <summary>
        /// The icon glyph as a path on a canvas, which is what MenuContent draws.
        /// </summary>
        private static Canvas CreateIcon(int glyph)
        {
            FormattedText text = new FormattedText(char.ConvertFromUtf32(glyph), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                                                   new Typeface("Segoe MDL2 Assets"), 32, Brushes.White, 1.0);
            Canvas icon = new Canvas { Width = 32, Height = 32 };
            icon.Children.Add(new System.Windows.Shapes.Path { Data = text.BuildGeometry(new Point(0, 0)) });
            // The icon is drawn through a brush, outside any window, so it is laid out here.
            icon.Measure(new Size(icon.Width, icon.Height));
            icon.Arrange(new Rect(0, 0, icon.Width, icon.Height));
            return icon;
        }

        /// <summary>
        /// Writes the wheel's contents, in order, to the driver config's RadialMenu section and
        /// saves it.
        /// </summary>
        public void UpdateConfigUsingMenuContent(IEnumerable<MenuContent> menuContent)
        {
            DriverConfigInterface.GetConfig().RadialMenu.Entries = menuContent.Select(x => new RadialEntry(x.DisplayText)).ToArray();
            DriverConfigInterface.SaveConfig();
        }
    }
}
