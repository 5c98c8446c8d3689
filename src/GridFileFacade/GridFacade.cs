/*
 * Wraps grid file import and export so that callers get an IResult instead of an exception. Import
 * reads the whole file as text, feeds it line by line to a grid importer checked against the grid
 * limits, and writes into the given model. Export has the grid exporter build the text through a
 * line writer and saves it to the path.
 */
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.API;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Grids;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using App.LoadCombinationExport;
using MeldaZa.CoreAssets.AppManager.Mats.Core;

namespace GridFileFacade
{
    internal static class GridFacade
    {
        public static IResult ImportGridsFile(MainStorageModel gm, string inputPath)
        {
            try
            {
                var gridImporter = new GridImporter(new GridValidator(new MatsLimits()));
                var fileReader = new FileValueReader();
                var reader = new ScriptLineReader((string)fileReader.Read(inputPath));
                gridImporter.Import(reader, gm);
                return new ImportResult { Success = true };
            }
            catch (GenerationException e)
            {
                // A GenerationException is reported as finding nothing to import, kept apart from
                // other failures, which carry only the error.
                return new ImportResult { Error = e, HasFoundNothingToImport = true };
            }
            catch (System.Exception e)
            {
                return new ImportResult { Error = e };
            }
        }

        public static IResult ExportGridsFile(MainStorageModel globalModel, string importPath)
        {
            try
            {
                var importer = new GridExporter();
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
