using System;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.API
{
    /// <summary>
    /// Outcome of a text import or export.
    /// </summary>
    public interface IResult
    {
        bool Success { get; }

        Exception Error { get; }

        bool LoadCaseDefinitionsChanged { get; }

        bool HasFoundNothingToImport { get; }
    }
}
