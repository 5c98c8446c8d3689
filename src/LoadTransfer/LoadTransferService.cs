using System;
using App.LoadCombinationExport;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Loads;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.API;

namespace LoadTransfer
{
  internal static class LoadTransferService
  {
    /// <summary>
    ///   Exports the specified storage model to file.<br /> 
    ///   Also handles creation of prerequisite objects.
    /// </summary>
    /// <param name="storageModel">The storage model.</param>
    /// <param name="filePath">The file path.</param>
    /// <returns>The result that covers success or error outcomes and related data.</returns>
    public static IResult ExportLoads(MainStorageModel @storageModel, string @filePath)
    {
      try
      {
        var loadExporter = new LoadExporter();
        var serializer = new ScriptLineWriter();
        var filer = new FileValueWriter();

        // #1 Export the Mats storage model data through the writer into a string.
        // #2 Save the string to the file.
        var loadsJson = loadExporter.Export(serializer, storageModel);
        // The file is written only after the whole export has succeeded, so an export failure
        // leaves the file untouched.
        filer.Write(filePath, loadsJson);

        return new ImportResult
        {
          Success = true
        };
      }
      catch(Exception ex)
      {
        return new ImportResult
        {
          Error = ex
        };
      }
    }

    /// <summary>
    ///   Imports from the specified file path into the specified Mats storage model.<br /> 
    ///   Also handles creation of prerequisite objects.
    /// </summary>
    /// <param name="storageModel">The storage model.</param>
    /// <param name="filePath">The file path.</param>
    /// <returns>The result that covers success or error outcomes and related data.</returns>
    public static IResult ImportLoads(MainStorageModel @storageModel, string @filePath)
    {
      try
      {
        var loadImporter = new LoadImporter();
        var filer = new FileValueReader();
        // The file text is handed straight to the reader. The cast assumes the file reader returns
        // a string; any other object type throws and ends up in the general catch below.
        var loadData = new ScriptLineReader((string)filer.Read(filePath));

        // #1 Read the file content into a reader.
        // #2 Import the read data into the Mats storage model.
        bool loadsChanged;
        // loadsChanged is only reported when the import finishes without throwing.
        loadImporter.Import(loadData, storageModel, out loadsChanged);

        return new ImportResult
        {
          Success = true,
          LoadCaseDefinitionsChanged = loadsChanged
        };
      }
      catch(GenerationException ex)
      {
        return new ImportResult
        {
          Error = ex,
          HasFoundNothingToImport = true
        };
      }
      catch(Exception ex)
      {
        return new ImportResult
        {
          Error = ex
        };
      }
    }
  }
}
