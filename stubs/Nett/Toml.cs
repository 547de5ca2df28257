// Stands in for Nett, which the package registry does not serve. Only the calls that csutils
// makes are here, and Tomlyn's serializer does the reading and writing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tomlyn;

namespace Nett
{
    public static class Toml
    {
        public static T ReadFile<T>(string path)
        {
            return TomlSerializer.Deserialize<T>(File.ReadAllText(path));
        }

        public static TomlTable ReadFile(string path)
        {
            return new TomlTable(TomlSerializer.Deserialize<Tomlyn.Model.TomlTable>(File.ReadAllText(path)));
        }

        /// <summary>
        /// A plain dictionary, as TomlTable.ToDictionary gives it, is written as tables.
        /// </summary>
        public static void WriteFile<T>(T obj, string path)
        {
            if (obj is IDictionary<string, object> values)
                File.WriteAllText(path, TomlSerializer.Serialize(ToModel(values)));
            else
                File.WriteAllText(path, TomlSerializer.Serialize(obj));
        }

        private static Tomlyn.Model.TomlTable ToModel(IDictionary<string, object> values)
        {
            Tomlyn.Model.TomlTable table = new Tomlyn.Model.TomlTable();
            foreach (var pair in values)
                table[pair.Key] = ToModel(pair.Value);
            return table;
        }

        private static object ToModel(object value)
        {
            if (value is IDictionary<string, object> values)
                return ToModel(values);
            if (value is object[] items && items.Length > 0 && items.All(item => item is IDictionary<string, object>))
            {
                Tomlyn.Model.TomlTableArray tables = new Tomlyn.Model.TomlTableArray();
                foreach (IDictionary<string, object> item in items)
                    tables.Add(ToModel(item));
                return tables;
            }
            if (value is object[] array)
            {
                Tomlyn.Model.TomlArray list = new Tomlyn.Model.TomlArray();
                foreach (object item in array)
                    list.Add(ToModel(item));
                return list;
            }
            return value;
        }
    }

    /// <summary>
    /// A table read from a file.
    /// </summary>
    public class TomlTable
    {
        private readonly Tomlyn.Model.TomlTable _Table;

        internal TomlTable(Tomlyn.Model.TomlTable table)
        {
            _Table = table;
        }

        /// <summary>
        /// Nested tables become dictionaries too, so the result holds no Tomlyn types.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            return ToDictionary(_Table);
        }

        private static Dictionary<string, object> ToDictionary(Tomlyn.Model.TomlTable table)
        {
            return table.ToDictionary(pair => pair.Key, pair => ToPlain(pair.Value));
        }

        private static object ToPlain(object value)
        {
            if (value is Tomlyn.Model.TomlTable table)
                return ToDictionary(table);
            if (value is Tomlyn.Model.TomlTableArray tables)
                return tables.Select(ToDictionary).ToArray();
            if (value is Tomlyn.Model.TomlArray array)
                return array.Select(ToPlain).ToArray();
            return value;
        }
    }
}
