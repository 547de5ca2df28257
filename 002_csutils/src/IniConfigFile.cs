using System;
using System.IO;
using System.Collections.Generic;

namespace csutils
{
    /// <summary>
    /// A simple Config File Parsing Class for Ini Files.
    /// </summary>
    public class IniConfigFile
    {
        /// <summary>
        /// Declared but never assigned or read by any shown member; Parse uses its own local stream
        /// and Save its own local one.
        /// </summary>
        FileStream stream;
        /// <summary>
        /// Holds the raw lines of the most recently parsed file, boxed as object; Parse clears it
        /// first, so it reflects only that file.
        /// </summary>
        public List<object> Data;
        /// <summary>
        /// Values is never cleared, so keys from earlier Parse calls survive and a later file only
        /// adds or overwrites entries.
        /// </summary>
        public Dictionary<string, string> Values;
        public IniConfigFile()
        {
            Data = new List<object>();
            Values = new Dictionary<string, string>();
        }
        /// <summary>
        /// Parses a specified Ini File at path into values.
        /// </summary>
        /// <param name="path">Path to the Ini Config File</param>
        /// <param name="defaultConfig">An optional embedded resource stream for the default config to fall back on if the Config Path Provided does not contain a valid config file.</param>
        /// <returns>Returns the specified number of config options in the config file.</returns>
        /// <example>
        /// Sample Usage:
        /// <code>
        /// using csutils;
        /// using System;
        /// namespace TInjector
        /// {
        ///     public class Program
        ///     {
        ///         static int Main(string[] args)
        ///         {
        ///             IniConfigFile ini = new IniConfigFile();
        ///             // Returns the specified number of config options in the config file.
        ///             int num_of_config_options = ini.Parse(@"C:\config.ini");
        ///             if (num_of_config_options > 0) {
        ///                 ctx.UseColor(ConsoleColor.Cyan);
        ///                 ctx.WriteLine("[DEBUG] Parsed Config File Succesfully");
        ///                 ctx.DefaultColor();
        ///             }
        ///             else {
        ///                 ctx.UseColor(ConsoleColor.Red);
        ///                 ctx.WriteLine("[DEBUG] Failed to Parse Config File");
        ///                 ctx.DefaultColor();
        ///             }
        ///         }
        ///     }
        /// }
        /// </code>
        /// </example>
        public int Parse(string path, Stream defaultConfig = null)
        {
            // Only Data is reset here; Values keeps every pair from previous parses.
            Data.Clear();
            Stream _stream = null;
            try {
                // FileMode.Open throws FileNotFoundException (an IOException) when the file is
                // missing, which sends control to the fallback below.
                _stream = new FileStream(path, FileMode.Open);
            } catch (System.IO.IOException) {
                // With no defaultConfig, nothing is parsed and 0 is returned.
                if (defaultConfig != null) {
                    _stream = defaultConfig;
                }
                else {
                    return 0;
                }
            }
            // Disposing this reader also closes _stream, including a caller-supplied defaultConfig
            // stream.
            using (StreamReader fs = new StreamReader(_stream))
            {
                string line;
                while ((line = fs.ReadLine()) != null) // For Each Line in StreamReader
                {
                    Data.Add(line); // Store each Line in the Data List
                }
            }

            // Parsing The Data into Key-Value Pairs

            foreach (string item in Data)
            {
                // The delimiter includes the surrounding spaces, so "key=value" or "key =value" is
                // not split and the line is ignored.
                string[] delim = new string[] { " = " }; // We Define the Delimiter string with which we will split the string into 2 parts.
                // RemoveEmptyEntries drops blank pieces, so "key = " yields one part and is
                // skipped; "a = b = c" yields three parts and is skipped too.
                string[] result = item.Split(delim, StringSplitOptions.RemoveEmptyEntries); // We Split the line into 2 parts For every Key-Value Pair
                // Only lines splitting into exactly two parts become pairs; comments, section
                // headers and blank lines fall through silently.
                if (result.Length == 2)
                {
                    if (Values.ContainsKey(result[0])) // If the Key already exists, we Update the existing value.
                    {
                        // A duplicate key keeps the value from the last line that sets it.
                        Values[result[0]] = result[1];
                    }
                    else // Else We Create a Key-Value Pair.
                    {
                        Values.Add(result[0], result[1]);
                    }
                }
            }

            // NOTE: Note, that we are Saving after a parse of the default config, this is to ensure that all config options are written and up to date; a file read from path is left as it is, comments and sections included
            if (_stream == defaultConfig)
                Save(path);
            _stream.Dispose();
            // Counts all accumulated pairs, not only those read from this file; an empty file with
            // no earlier parse returns 0.
            return Values.Count; // Returns the Number of Key-Value pairs parsed.
        }
        /// <summary>
        /// Saves the Entire IniConfig Values Dictionary File to disk.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>the Specified number of config options in the config file.</returns>
        /// <example>
        /// Sample Usage:
        /// <code>
        /// using csutils;
        /// using System;
        /// namespace TInjector
        /// {
        ///     public class Program
        ///     {
        ///         static int Main(string[] args)
        ///         {
        ///             IniConfigFile ini = new IniConfigFile();
        ///             // Save returns the number of options stored in the config file.
        ///             // If file doesn't already exist, it will create it.
        ///             int num_of_config_options = ini.Save(@"C:\config.ini");
        ///             if (num_of_config_options > 0) {
        ///                 ctx.UseColor(ConsoleColor.Cyan);
        ///                 ctx.WriteLine("[DEBUG] Saved Config File Succesfully");
        ///                 ctx.DefaultColor();
        ///             }
        ///             else {
        ///                 ctx.UseColor(ConsoleColor.Red);
        ///                 ctx.WriteLine("[DEBUG] Failed to Save Config File");
        ///                 ctx.DefaultColor();
        ///             }
        ///         }
        ///     }
        /// }
        /// </code>
        /// </example>
        public int Save(string path)
        {
            // The first open truncates to zero length so the second write cannot leave bytes of a
            // longer old file at the end.
            using (FileStream empty = new FileStream(path, FileMode.OpenOrCreate)) {
                empty.SetLength(0); // Truncate Previous File
            }
            using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate))
            using (StreamWriter fw = new StreamWriter(stream))
            {

                foreach (var item in Values)
                {
                    // Written with the same " = " delimiter Parse splits on, so saved pairs read
                    // back unchanged unless a key or value itself contains " = ".
                    fw.WriteLine(item.Key + " = " + item.Value);
                }
            }
            return Values.Count;
        }
    }
}
