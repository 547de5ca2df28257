/*
 * Tests the csutils config readers on files in a temporary folder. IniConfigFile.Parse fills
 * Values with key-to-value pairs, keeps every line in Data and returns the number of keys.
 * TomlConfigFile parses into a dictionary of TOML values and also maps plain classes to and from a
 * file. Each Save is checked by parsing its output again.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using csutils;
using Xunit;

namespace Tests
{
    public class IniConfigFileTests : TempFolder
    {
        [Fact]
        public void ParseCountsPairsSplitOnlyOnSpacedEqualsAndKeepsLastValue()
        {
            // Of these eight lines only "name = …" and "size = 10" give pairs, so Parse returns 2
            // and name keeps its later value; "plain=", "key =", "empty = " and "x = y = z" add no
            // key, yet Data holds all eight lines.
            string text = "[section]\nname = first\nplain=skipped\nkey =skipped\nname = last\nempty = \nx = y = z\nsize = 10\n";
            string path = WriteFile("a.ini", text);
            IniConfigFile ini = new IniConfigFile();

            Assert.Equal(2, ini.Parse(path));
            // Parsing leaves an existing file unchanged.
            Assert.Equal(text, File.ReadAllText(path));
            Assert.Equal("last", ini.Values["name"]);
            Assert.Equal("10", ini.Values["size"]);
            Assert.Equal(8, ini.Data.Count);
        }

        [Fact]
        public void ValuesMergeAcrossParses()
        {
            IniConfigFile ini = new IniConfigFile();
            ini.Parse(WriteFile("a.ini", "a = 1\nb = 2\n"));

            // The count is of all keys after merging: a, b and c give 3, with b overwritten by the
            // second file.
            Assert.Equal(3, ini.Parse(WriteFile("b.ini", "b = 20\nc = 3\n")));
            Assert.Equal("1", ini.Values["a"]);
            Assert.Equal("20", ini.Values["b"]);
        }

        [Fact]
        public void MissingFileFallsBackToDefaultConfigAndIsWritten()
        {
            string path = Path.Combine(Folder, "missing.ini");
            MemoryStream defaults = new MemoryStream(Encoding.UTF8.GetBytes("mode = default\n"));
            IniConfigFile ini = new IniConfigFile();

            // A missing file is parsed from the default stream (one pair) and written to the path;
            // with no defaults a missing file gives 0.
            Assert.Equal(1, ini.Parse(path, defaults));
            Assert.Equal("mode = default", File.ReadAllText(path).Trim());
            Assert.Equal(0, new IniConfigFile().Parse(Path.Combine(Folder, "other.ini")));
        }

        [Fact]
        public void SaveWritesPairsThatParseReadsBack()
        {
            IniConfigFile ini = new IniConfigFile();
            ini.Values["speed"] = "5";
            ini.Values["name"] = "pointer one";
            // The old content is longer than what Save writes, so reading back exactly two pairs
            // shows none of it is left in the file.
            string path = WriteFile("saved.ini", "old = value that is longer than the new content\n");

            Assert.Equal(2, ini.Save(path));
            IniConfigFile read = new IniConfigFile();
            Assert.Equal(2, read.Parse(path));
            Assert.Equal(ini.Values, read.Values);
        }
    }

    public class TomlConfigFileTests : TempFolder
    {
        public class Section
        {
            public int Version { get; set; }
            public string[] Names { get; set; }
        }

        public class Entry
        {
            public string Label { get; set; }
        }

        public class Document
        {
            public Section Info { get; set; }
            public Entry[] Entries { get; set; }
        }

        [Fact]
        public void ParseAndSaveAPlainTable()
        {
            string path = WriteFile("a.toml", "title = \"pointer\"\nspeed = 5\nlist = [1, 2]\n[extra]\non = true\n[[items]]\nid = 1\n");
            TomlConfigFile toml = new TomlConfigFile();

            // Integers come back as long, tables as Dictionary<string, object>, arrays as object[]
            // and arrays of tables as Dictionary<string, object>[].
            Assert.Equal(0, toml.Parse(path));
            Assert.Equal("pointer", toml.Values["title"]);
            Assert.Equal(5L, toml.Values["speed"]);
            Assert.Equal(true, ((Dictionary<string, object>)toml.Values["extra"])["on"]);

            string copy = Path.Combine(Folder, "copy.toml");
            toml.Save(copy);
            TomlConfigFile read = new TomlConfigFile();
            read.Parse(copy);
            Assert.Equal("pointer", read.Values["title"]);
            Assert.Equal(true, ((Dictionary<string, object>)read.Values["extra"])["on"]);
            Assert.Equal(new object[] { 1L, 2L }, read.Values["list"]);
            Assert.Equal(1L, ((Dictionary<string, object>[])read.Values["items"])[0]["id"]);
        }

        [Fact]
        public void ClassWithNestedSectionAndArrayRoundTrips()
        {
            Document doc = new Document
            {
                Info = new Section { Version = 3, Names = new[] { "a", "b" } },
                Entries = new[] { new Entry { Label = "Copy" }, new Entry { Label = "Paste" } }
            };
            string path = Path.Combine(Folder, "doc.toml");
            TomlConfigFile toml = new TomlConfigFile();

            // Save with an object writes its properties, including the nested Section and the
            // array of Entry, and ParseClass rebuilds them.
            toml.Save(doc, path);
            Document read = toml.ParseClass<Document>(path);

            Assert.Equal(3, read.Info.Version);
            Assert.Equal(new[] { "a", "b" }, read.Info.Names);
            Assert.Equal(new[] { "Copy", "Paste" }, System.Array.ConvertAll(read.Entries, e => e.Label));
        }
    }
}
