using System.IO;

namespace Io
{
    /// <summary>
    /// Marks a solver folder with the version of the result layout, so results of another layout
    /// are not read.
    /// </summary>
    internal static class SolverVersionFile
    {
        private const string FileName = "version.txt";

        private const string CurrentVersion = "1";

        public static void WriteVersion(string folder)
        {
            File.WriteAllText(Path.Combine(folder, FileName), CurrentVersion);
        }

        public static bool IsVersionCurrent(string folder)
        {
            string path = Path.Combine(folder, FileName);
            return File.Exists(path) && File.ReadAllText(path).Trim() == CurrentVersion;
        }
    }
}
