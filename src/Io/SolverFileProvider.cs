/*
 * Maps each SolverFileKind to a mats file inside one results folder, then opens, checks and
 * deletes those files. Open and delete errors are logged and turned into null or false instead of
 * being thrown, so callers must test the result. Streams belong to whoever opened them and are
 * released through Close, CloseOutput or their own Dispose.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using MeldaZa.CoreAssets.Logger;
using File = Alphaleonis.Win32.Filesystem.File;
using Path = Alphaleonis.Win32.Filesystem.Path;

namespace Io
{
    internal sealed class SolverFileProvider : ISolverFileProvider
    {
        private readonly ILogger _logger;
        private readonly string _solverFilesPath;

        public SolverFileProvider(ILogger logger, string solverFilesPath)
        {
            _logger = logger;
            _solverFilesPath = solverFilesPath ??
                               throw new ArgumentNullException(
                                   "solverFilesPath");
        }

        public static SolverFileProvider FromPath(ILogger logger,
            string solverFilePath)
        {
            var solverFilesPath = GetResultsPath(solverFilePath);
            var pro = new SolverFileProvider(logger, solverFilesPath);
            return pro;
        }

        /// <summary>
        /// Puts the results folder beside the input, so jobs\beam.dat gives jobs\beam.results.
        /// </summary>
        public static string GetResultsPath(string input)
        {
            string directory = Path.GetDirectoryName(input);
            string resultsFilename = Path.GetFileNameWithoutExtension(input) + SolverFileNames.ResultsExtension;

            string resultsPath = Path.Combine(directory, resultsFilename);

            return resultsPath;
        }

        /// <summary>
        /// Goes through every kind and skips absent files. It keeps going after a failed delete, so
        /// one locked file does not stop the rest. The result is false if any attempt threw.
        /// </summary>
        public bool DeleteResults()
        {
            bool isSuccess = true;
            var allFileTypes = System.Enum.GetValues(typeof(SolverFileKind)).OfType<SolverFileKind>();
            foreach (var fileType in allFileTypes)
            {
                try
                {
                    string filePath = GetFilePath(fileType);

                    if (!File.Exists(filePath))
                    {
                        continue;
                    }

                    File.Delete(filePath);
                }
                catch (Exception e)
                {
                    isSuccess = false;
                    _logger.Log(LoggingLevel.Error, e);
                }
            }

            return isSuccess;
        }

        public Stream OpenRead(SolverFileKind type)
        {
            string filePath = GetFilePath(type);

            try
            {
                // A missing file gives null, and FileShare.Read lets other readers open the file
                // meanwhile. Open failures are logged and also give null, so a null result does
                // not tell the two cases apart.
                var stream = File.Exists(filePath)
                    ? new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)
                    : null;

                return stream;
            }
            catch (Exception ex)
            {
                _logger.Log(LoggingLevel.Error, ex);
            }

            return null;
        }

        public bool FileExists(SolverFileKind type)
        {
            string filePath = GetFilePath(type);

            return File.Exists(filePath);
        }

        public Stream OpenWrite(SolverFileKind type, bool truncate)
        {
            try
            {
                string path = GetFilePath(type);

                // Append works only with write-only access, which is why ReadWrite is paired only
                // with Create. Create empties an existing file, while Append keeps it and writes
                // at its end. FileShare.None keeps others out until the stream is disposed.
                var mode = truncate ? FileMode.Create : FileMode.Append;

                var result = File.Open(path, mode, truncate ? FileAccess.ReadWrite : FileAccess.Write,
                    FileShare.None);

                return result;
            }
            catch (Exception e)
            {
                _logger.Log(LoggingLevel.Error, e);
            }

            return null;
        }

        /// <summary>
        /// Same effect as Close; both accept null.
        /// </summary>
        public void CloseOutput(Stream file)
        {
            file?.Dispose();
        }

        public void Close(Stream file)
        {
            file?.Dispose();
        }

        public string GetFilePath(SolverFileKind type)
        {
            string fileName = GetFilename(type);

            return Path.Combine(_solverFilesPath, fileName);
        }

        public string GetDirectoryPath()
        {
            return _solverFilesPath;
        }

        public string SolverFolder => _solverFilesPath;

        /// <summary>
        /// Holds no open handle; every stream is owned by its caller.
        /// </summary>
        public void Dispose()
        {
        }

        private string GetFilename(SolverFileKind type)
        {
            // The kind's numeric value is padded to four digits, so 22 gives mats0022.res; values
            // above 9999 simply get more digits.
            return string.Format(CultureInfo.InvariantCulture, "mats{0:D4}.res", (int)type);
        }
    }
}
