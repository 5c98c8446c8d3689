namespace MeldaZa.Products.Mats.Core.Application.Commandline
{

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Alphaleonis.Win32.Filesystem;

    using Fclp;

    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;

    /// <summary>
    /// Handles commandline parameters parsing, validation and printing.
    /// </summary>
    internal static class CommandlineParametersParser
    {
        /// <summary>
        /// Compared case-insensitively against the trimmed argument, and only when it is the sole
        /// argument.
        /// </summary>
        private static readonly List<string> HelpSwitches = new List<string>
        {
            "--help",
            "-help",
            "/help",
            "-h",
            "--h",
        };

        /// <summary>
        /// For example, "-HELP " alone counts as help, but a help switch next to other arguments
        /// does not. A null single argument trims to null and matches nothing.
        /// </summary>
        public static bool IsCallingHelp(string[] args)
        {
            return (args.Length == 1)
                   && HelpSwitches.Any(item => string.Equals(item, args[0]?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Scans every argument for an exact "-x" or "--xmltest", ignoring case, wherever it
        /// appears in the list.
        /// </summary>
        public static bool IsXmlTest(string[] args)
        {
            return args.Any(item => string.Equals("-x", item, StringComparison.OrdinalIgnoreCase)
                                    || string.Equals("--xmltest", item, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns true only when the parser reported no errors and the input file exists. The out
        /// value is assigned in every case, so callers can still read what was parsed after a
        /// failure.
        /// </summary>
        public static bool Parse(string[] args, out CommandLineParameters parameters)
        {
            // Values reach this object through the callbacks below rather than through the
            // parser's own bound object.
            var temp = new CommandLineParameters();

            var parser = new FluentCommandLineParser<CommandLineParameters>();
            // Required, so a missing -i makes result.HasErrors true.
            parser.Setup(item => item.InputPath)
                .As('i', "input")
                .Required()
                .Callback(value => temp.InputPath = value);
            parser.Setup(item => item.OutputPath)
                .As('o', "output")
                .Callback(value => temp.OutputPath = value);
            parser.Setup(item => item.UseExistingSolverResults)
                .As('e', "useExistingResults")
                .SetDefault(false)
                .Callback(value => temp.UseExistingSolverResults = value);
            parser.Setup(item => item.XmlTestRequested)
                .As('x', "xmltest")
                .SetDefault(false)
                .Callback(value => temp.XmlTestRequested = value);

            var result = parser.Parse(args);
            // The report switches are not set up on the parser, so they arrive here as additional
            // options and keys are matched case-insensitively. The Requested flag is set whenever
            // the key is present, so a bare --rpdf still asks for a report. If a key repeats, the
            // later value wins, and keys that match none of the four are ignored.
            foreach (KeyValuePair<string, string> item in result.AdditionalOptionsFound)
            {
                if (string.Equals(item.Key, "rpdf", StringComparison.OrdinalIgnoreCase))
                {
                    temp.PdfReport = item.Value;
                    temp.PdfReportRequested = true;
                }
                else if (string.Equals(item.Key, "rdoc", StringComparison.OrdinalIgnoreCase))
                {
                    temp.WordReport = item.Value;
                    temp.WordReportRequested = true;
                }
                else if (string.Equals(item.Key, "rxls", StringComparison.OrdinalIgnoreCase))
                {
                    temp.ExcelReport = item.Value;
                    temp.ExcelReportRequested = true;
                }
                else if (string.Equals(item.Key, "rcsv", StringComparison.OrdinalIgnoreCase))
                {
                    temp.CsvReport = item.Value;
                    temp.CsvReportRequested = true;
                }
            }

            // The path must be non-blank and must name an existing file.
            var inputExists = !string.IsNullOrWhiteSpace(temp.InputPath) && File.Exists(temp.InputPath);
            // Help counts as requested either through the local switch list or through the
            // parser's own help detection.
            var callingHelp = IsCallingHelp(args) || result.HelpCalled;
            if (result.HasErrors || !inputExists || callingHelp)
            {
                // When help is requested, null is passed, so PrintHelp shows only the usage text
                // and no error lines, even if the input is missing.
                PrintHelp(callingHelp ? null : result, inputExists);
            }

            parameters = temp;

            // Showing help does not change the result: it depends only on parse errors and whether
            // the input exists.
            return !result.HasErrors && inputExists;
        }

        public static void WriteApplicationHeader()
        {
            ConsoleFeedback.Info(null, false);
            ConsoleFeedback.Info(MatsGlobalInfo.LongName, false);
            ConsoleFeedback.Info(MatsGlobalInfo.Copyright, false);
        }

        /// <summary>
        /// Writes any parse error and the missing-input error first, then always writes the usage
        /// text. A null result suppresses both errors.
        /// </summary>
        private static void PrintHelp(ICommandLineParserResult result, bool inputExists)
        {
            if ((result?.HasErrors == true) || !inputExists)
            {
                // Only the parser's error text is written here. A null result skips this block
                // through the null-conditional checks.
                if (!string.IsNullOrWhiteSpace(result?.ErrorText))
                {
                    ConsoleFeedback.Info(null, true);
                    ConsoleFeedback.Error(result.ErrorText, false);
                }

                // Requires a non-null result, so in help-only mode a missing input is not
                // reported.
                if (!inputExists && (result != null))
                {
                    ConsoleFeedback.Info(null, true);
                    ConsoleFeedback.Error("Input file does not exist.", false);
                }
            }

            // Verbatim string, so each doubled quote prints as a single quote character.
            ConsoleFeedback.Info(@"
USAGE:
Basic usage:
    spMats -i ""C:\project.matx"" -o ""C:\project.txt""

Generate TXT, PDF, Word Excel and CSV reports in project directory:
    spMats -i ""C:\project.matx"" --rpdf --rdoc --rxls --rcsv

Generate report in custom location
    spMats -i ""C:\project.matx"" --rpdf ""C:\myReport.pdf""

Execute a project and wait until spMats finishes:
    start /wait spMats -i ""C:\project.matx"" -o ""C:\project.txt"" 

PARAMETERS:

    -i, --input                 Required. The input path.
    -o, --output                Output TXT file path.
    -e, --useExistingResults    (Default: false) Use existing solver results if present
    -h, --help                  (Default: false) Prints help info.
    --rpdf                      Output PDF report path.
    --rdoc                      Output Word report path.
    --rxls                      Output Excel report path.
    --rcsv                      Output CSV report path.", false);
        }
    }

}
