using System;
using System.IO;

namespace Io
{
    /// <summary>
    /// Opens, checks and deletes the files of one solver run.
    /// </summary>
    public interface ISolverFileProvider : IDisposable
    {
        /// <summary>
        /// The folder that holds the run's files.
        /// </summary>
        string SolverFolder { get; }

        Stream OpenRead(SolverFileKind type);

        Stream OpenWrite(SolverFileKind type, bool truncate);

        bool FileExists(SolverFileKind type);

        bool DeleteResults();

        void Close(Stream file);

        void CloseOutput(Stream file);
    }
}
