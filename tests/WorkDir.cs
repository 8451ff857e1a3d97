/*
 * Gives each test its own folder under the system temp path, named by a new Guid, and makes it the
 * process's current directory so that relative names in records and config resolve there. Dispose
 * restores the previous directory and deletes the folder. Tests run one at a time because the
 * current directory is shared by the whole process.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace visual.Tests
{
    // A temporary working folder that becomes the current directory until disposed.
    public sealed class WorkDir : IDisposable
    {
        /// <summary>
        /// This is read in the field initialiser, before the constructor changes the directory.
        /// </summary>
        private readonly string old = Environment.CurrentDirectory;
        private readonly string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        public readonly string Path;

        public WorkDir(string name = "run")
        {
            // The name may contain several folder levels, and CreateDirectory creates each of
            // them.
            Path = System.IO.Path.Combine(root, name);
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        public string Write(string name, string text)
        {
            string file = System.IO.Path.Combine(Path, name);
            File.WriteAllText(file, text);
            return file;
        }

        public static StreamReader Reader(string text)
        {
            return new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)));
        }

        public void Dispose()
        {
            // The old directory is restored before deleting, because root contains the current
            // directory.
            Environment.CurrentDirectory = old;
            Directory.Delete(root, true);
        }
    }
}
