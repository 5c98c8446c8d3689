/*
 * Settable result of an import: a success flag, an error, and flags for changed load case
 * definitions and nothing found.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.API;

namespace App.LoadCombinationExport
{
    internal sealed class ImportResult : IResult
    {
        public Boolean Success { get; set; }

        public Exception Error { get; set; }

        public bool LoadCaseDefinitionsChanged { get; set; }

        public Boolean HasFoundNothingToImport { get; set; }
    }
}
