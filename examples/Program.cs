using System;
using System.Collections.Generic;
using System.IO;
using AppDetector;
using csutils;
using MacroInterface;

namespace Example
{
    /// <summary>
    /// Runs one job of the libraries from the command line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string command = args.Length == 2 ? args[0] : null;
            switch (command)
            {
                case "ini":
                    IniConfigFile ini = new IniConfigFile();
                    Console.WriteLine("{0} values", ini.Parse(args[1]));
                    Print(ini.Values);
                    return 0;
                case "toml":
                    TomlConfigFile toml = new TomlConfigFile();
                    toml.Parse(args[1]);
                    Print(toml.Values);
                    toml.Save(args[1]);
                    return 0;
                case "detect":
                    Detect(args[1]);
                    return 0;
                case "macro":
                    Macro(args[1]);
                    return 0;
                default:
                    Console.WriteLine("usage: ini FILE | toml FILE | detect TITLE | macro FILE");
                    return 2;
            }
        }

        /// <summary>
        /// Prints the state changes of the application whose window title holds the given text,
        /// until Enter is pressed.
        /// </summary>
        private static void Detect(string title)
        {
            AppDetection detection = new AppDetection();
            detection.ApplicationStateChanged += (sender, e) =>
                Console.WriteLine("{0} {1} {2}", e.State, e.item.MainWindowTitle, e.item.ProcessName);
            detection.RegisterDetectionItem(new AppDetection.DetectionParameters { MainWindowTitle = title, MatchPartialTitle = true });
            Console.WriteLine("Watching for \"{0}\"; press Enter to stop.", title);
            Console.ReadLine();
            detection.Shutdown();
        }

        /// <summary>
        /// Plays a macro script; the macro engine's stand-in prints each played action.
        /// </summary>
        private static void Macro(string path)
        {
            Sequencer sequencer = new Sequencer();
            sequencer.Create();
            CommandFactory factory = new CommandFactory(sequencer);
            using (StreamReader reader = new StreamReader(path))
                factory.CreateMacroCommand(reader).Execute(null);
            factory.ClearAllMacros();
            sequencer.Delete();
        }

        private static void Print<T>(Dictionary<string, T> values, string indent = "")
        {
            foreach (var pair in values)
            {
                if (pair.Value is Dictionary<string, object> table)
                {
                    Console.WriteLine("{0}[{1}]", indent, pair.Key);
                    Print(table, indent + "  ");
                }
                else if (pair.Value is object[] items)
                {
                    Console.WriteLine("{0}{1} = [{2}]", indent, pair.Key, string.Join(", ", items));
                }
                else
                {
                    Console.WriteLine("{0}{1} = {2}", indent, pair.Key, pair.Value);
                }
            }
        }
    }
}
