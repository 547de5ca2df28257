/*
 * Gives each instance of a derived test class its own temporary folder, created when the instance
 * is built and deleted on Dispose, with WriteFile putting text files into it.
 */
using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// A fresh folder for each test, removed afterwards.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Folder = Directory.CreateTempSubdirectory("g4tests").FullName;

        protected string WriteFile(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        public virtual void Dispose()
        {
            // Deleting recursively also removes the files WriteFile put there, since a
            // non-recursive delete throws on a folder that isn't empty.
            Directory.Delete(Folder, true);
        }
    }
}
