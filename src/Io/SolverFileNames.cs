/*
 * Holds fixed names for the solver executables, the results-folder suffix and the matrix files,
 * which the Io classes combine into full paths.
 */
using System.Globalization;

namespace Io
{
    internal static class SolverFileNames
    {
        /// <summary>
        /// Relative paths, resolved against the program's folder when used.
        /// </summary>
        public static readonly string Fem32ExecutablePath =
            string.Format(CultureInfo.InvariantCulture, @"FemAnalyzer32/symeVo.exe");

        public static readonly string Fem64ExecutablePath =
            string.Format(CultureInfo.InvariantCulture, @"FemAnalyzer64/symeVo.exe");

        public static readonly string OpenSeesExecutablePath =
            string.Format(CultureInfo.InvariantCulture, @"FemAnalyzerOpenSEES/symeVo.exe");

        /// <summary>
        /// SolverFileProvider.GetResultsPath appends this to the input file's name without its
        /// extension, so beam.dat gives a beam.results folder.
        /// </summary>
        public static readonly string ResultsExtension = ".results";

        /// <summary>
        /// These follow the same mats plus four-digit form that SolverFileProvider.GetFilename
        /// builds. SolverInputWriter writes the solver input under this one.
        /// </summary>
        public static readonly string Matrix0001FileName = "mats0001.res";
        public static readonly string Matrix0022FileName = "mats0022.res";

        public static readonly string Matrix0002FileName = "mats0002.res";
        public static readonly string Matrix0003FileName = "mats0003.res";
        public static readonly string Matrix0004FileName = "mats0004.res";
        public static readonly string Matrix0005FileName = "mats0005.res";
        public static readonly string Matrix0006FileName = "mats0006.res";
    }
}
