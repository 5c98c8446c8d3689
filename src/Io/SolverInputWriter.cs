/*
 * Writes solver input text under a fixed file name, inside a folder that the text itself names.
 * Before writing, it empties or creates that folder and stamps a version file there.
 */
using System.IO;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using File = Alphaleonis.Win32.Filesystem.File;
using Path = Alphaleonis.Win32.Filesystem.Path;

namespace Io
{
    internal sealed class SolverInputWriter
    {
        private readonly string _content;

        public SolverInputWriter(string solverInput)
        {
            _content = solverInput;
        }

        public string WriteInputFile()
        {
            string solverFilePath = CalculatePath();

            string directoryPath = Path.GetDirectoryName(solverFilePath);

            // This runs before the write, because clearing the folder afterwards would delete the
            // new input.
            ForceDirectory(directoryPath);

            File.WriteAllText(solverFilePath, _content);

            return solverFilePath;
        }

        private void ForceDirectory(string pathString)
        {
            if (Directory.Exists(pathString))
            {
                // clean previous files
                foreach (string file in Directory.GetFiles(pathString))
                {
                    // Only top-level files are removed; subfolders and their contents stay.
                    File.Delete(file);
                }
            }
            else
            {
                MeldaZa.CoreAssets.Storage.File.DirectoryHelper.CreateDirectory(pathString);
            }

            // The version file is written after clearing so that it survives.
            SolverVersionFile.WriteVersion(pathString);
        }

        /// <summary>
        /// The solver needs to be provided with the folder and calculates a fixed file name.
        /// </summary>
        private string CalculatePath()
        {
            string folder;

            using (var reader = new StringReader(_content))
            {
                // The first line is discarded and the second is taken as the folder, so a second
                // line of jobs\beam gives jobs\beam\mats0001.res.
                reader.ReadLine();
                folder = reader.ReadLine();
            }

            string filePath = Path.Combine(folder, SolverFileNames.Matrix0001FileName);
            return filePath;
        }
    }
}
