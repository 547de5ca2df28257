/*
 * Reads and writes TOML files with Nett, either as a typed object or as an untyped dictionary kept
 * in Values, which Save(string) writes back.
 */
using System.Collections.Generic;
using Nett;

namespace csutils
{
    public class TomlConfigFile : ConfigFile
    {
        public Dictionary<string, object> Values;
        public T ParseClass<T>(string path)
        {
            return Toml.ReadFile<T>(path);
        }
        public int Parse(string path)
        {
            Values = Toml.ReadFile(path).ToDictionary();
            // Returns 0 whatever the number of entries read.
            return 0;
        }
        public int Save<T>(T obj, string path)
        {
            Toml.WriteFile<T>(obj, path);
            return 0;
        }
        public int Save(string path)
        {
            Toml.WriteFile<Dictionary<string, object>>(Values, path);
            return 0;
        }
    }
}
