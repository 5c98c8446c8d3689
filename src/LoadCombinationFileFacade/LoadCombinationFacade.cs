/*
 * Gives load combination files the same wrapping: import turns the file text into a line reader
 * and lets the load combination importer fill the model, export writes the exporter's output to
 * the path, and both catch every exception into an IResult.
 */
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.API;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.LoadCombinations;
using App.LoadCombinationExport;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;

namespace LoadCombinationFileFacade
{
    internal static class LoadCombinationFacade
    {
        public static IResult ImportCombinationsFile(MainStorageModel gm, string inputPath)
        {
            try
            {
                // A fresh importer per call matters because the importer remembers the coefficient
                // count of the first combination it reads.
                var loadCombinationImporter = new LoadCombinationImporter();
                var fileReader = new FileValueReader();
                var reader = new ScriptLineReader((string)fileReader.Read(inputPath));
                loadCombinationImporter.Import(reader, gm);
                return new ImportResult {Success = true};
            }
            catch (GenerationException e)
            {
                // The importer throws GenerationException when the service or the ultimate section
                // has no combinations, so that case is flagged as nothing to import.
                return new ImportResult {Error = e, HasFoundNothingToImport = true};
            }
            catch (System.Exception e)
            {
                return new ImportResult {Error = e};
            }
        }

        public static IResult ExportCombinationsFile(MainStorageModel globalModel, string importPath)
        {
            try
            {
                var importer = new LoadCombinationExporter();
                var blockWriter = new ScriptLineWriter();
                var fileWriter = new FileValueWriter();
                var result = importer.Export(blockWriter, globalModel);
                fileWriter.Write(importPath, result);
                return new ImportResult { Success = true };
            }
            catch (System.Exception e)
            {
                return new ImportResult { Error = e };
            }
        }
    }
}
