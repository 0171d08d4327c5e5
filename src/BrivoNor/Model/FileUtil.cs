using System.IO;
using System;

namespace BrivoNor.Model
{
    /// <summary>
    /// Resolves every file name against one base folder chosen by UseRelativePath; all I/O failures
    /// become a return value, never an exception.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>@return The absolute path to the local app data.</summary>
        private static readonly string LocalAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "V-Radio");

        /// <summary>Use local AppData path instead of relative path if set false.</summary>
        public static bool UseRelativePath = false;

        /// <summary>Folder and name of the file that keeps each station's chosen stream.</summary>
        public const string RootConfigFolder = "Data";
        public const string StreamQualitiesFile = "streamQualities.txt";

        /// <summary>Get the path from relative to absolute if set false.</summary>
        /// <param name="directory">Example: "DirectoryFolderName"</param>
        public static string GetPath(string directory)
        {
            // Relative mode returns the name unchanged, so it resolves against the process's
            // current directory.
            if (UseRelativePath)
                return directory;
            else
            {
                // Example: "Stations" becomes "<LocalApplicationData>\V-Radio\Stations".
                return Path.Combine(LocalAppDataPath, directory);
            }
        }
        /// <summary>Get the path from relative to absolute if set false.</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        public static string GetPath(string directory, string fileName)
        {
            // Both branches use Path.Combine, so a rooted fileName or directory replaces the parts
            // before it.
            if (UseRelativePath)
                return Path.Combine(directory, fileName);
            else
            {
                // Path.Combine(the_directory_path, "fileName")
                return Path.Combine(Path.Combine(LocalAppDataPath, directory), fileName);
            }
        }

        /// <summary>Does file exist?</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        public static bool Exists(string directory, string fileName)
            => File.Exists(FileUtil.GetPath(directory, fileName));

        /// <summary>Create a file.</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        public static bool Create(string directory, string fileName)
        {
            // The path is resolved outside the try, so nothing in it is caught.
            string path = GetPath(directory, fileName);
            try
            {
                // Disposing at once releases the handle; an existing file is truncated to zero
                // length, and a missing folder makes this return false.
                using (File.Create(path)) { }
                return true;
            }
            catch { return false; }
        }

        /// <summary>Delete a file.</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        public static bool Delete(string directory, string fileName)
        {
            string path = GetPath(directory, fileName);
            // File.Delete does not throw for a missing file, so true does not mean a file existed.
            try
            {
                File.Delete(path);
                return true;
            }
            catch { return false; }
        }

        /// <summary>Importing all bytes</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        public static byte[] ReadAllBytes(string directory, string fileName)
        {
            string path = GetPath(directory, fileName);
            try
            {
                // A missing or unreadable file gives an empty array, indistinguishable from an
                // empty file.
                return File.ReadAllBytes(path);
            }
            catch { return new byte[0]; }
        }

        /// <summary>Importing all lines</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        public static string[] ReadAllLines(string directory, string fileName)
        {
            string path = GetPath(directory, fileName);
            try
            {
                // Failure returns an empty array, the same as reading an empty file.
                return File.ReadAllLines(path);
            }
            catch { return new string[0]; }
        }

        /// <summary>Importing all text</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        public static string ReadAllText(string directory, string fileName)
        {
            string path = GetPath(directory, fileName);
            try
            {
                // Failure returns an empty string, so callers cannot tell it from an empty file.
                return File.ReadAllText(path);
            }
            catch { return string.Empty; }
        }

        /// <summary>Exporting all bytes</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        /// <param name="output"></param>
        public static bool Save(string directory, string fileName, byte[] output)
        {
            string path = GetPath(directory, fileName);
            try
            {
                // Overwrites any existing file; false covers a missing folder, denied access or a
                // null argument.
                File.WriteAllBytes(path, output);
                return true;
            }
            catch { return false; }
        }

        /// <summary>Exporting all lines</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        /// <param name="output"></param>
        public static bool Save(string directory, string fileName, string[] output)
        {
            string path = GetPath(directory, fileName);
            try
            {
                // Each line is followed by a line break, so the file ends with one.
                File.WriteAllLines(path, output);
                return true;
            }
            catch { return false; }
        }
        /// <summary>Exporting all text</summary>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        /// <param name="output"></param>
        public static bool Save(string directory, string fileName, string output)
        {
            string path = GetPath(directory, fileName);
            try
            {
                // Replaces the whole file contents; false on any failure.
                File.WriteAllText(path, output);
                return true;
            }
            catch { return false; }
        }
    }
}
