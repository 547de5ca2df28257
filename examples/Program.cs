using System;
using System.Collections.Generic;
using csutils;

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
                default:
                    Console.WriteLine("usage: ini FILE | toml FILE");
                    return 2;
            }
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
