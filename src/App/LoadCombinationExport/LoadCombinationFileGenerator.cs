/*
 * Produces one text dump of generated load combinations for every design code crossed with every
 * fixed load case set. For each pair, CreateModel builds a fresh model with lettered cases, the
 * calculator fills its service and ultimate combination lists, and the exporter turns that model
 * into script text through a new ScriptLineWriter. Each block is written under a comment line
 * holding the localized design code name and is followed by a blank line. The caller's stream is
 * left open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Factories;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.LoadCombinations;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace App.LoadCombinationExport
{
    internal sealed class LoadCombinationFileGenerator
    {
        // ----- Public methods

        public void Generate(Stream destination)
        {
            // Every value of DesignCodeId is covered, in ascending order of the underlying values,
            // so a new code is picked up without changes here.
            var designCodes = Enum.GetValues(typeof(DesignCodeId)).OfType<DesignCodeId>().ToList();
            // Built once and shared by all design codes; each set only feeds a new model per pass
            // and is never changed.
            IList<LoadCaseSet> loadCaseLists = CreateLoadCaseLists();
            var localization = new LocalizationFacadeImpl();

            // UTF-8, a 1024-character buffer and leaveOpen true: disposing the writer flushes it
            // but does not close the destination, which stays the caller's to close.
            using (var writer = new StreamWriter(destination, System.Text.Encoding.UTF8, 1024, true))
            {
                // Outer loop on design code, inner on case set: with D codes the output holds D ×
                // 16 blocks, all sets for one code before the next code.
                foreach (var dc in designCodes)
                {
                    foreach (var listDefinition in loadCaseLists)
                    {
                        // A fresh model per pair keeps the combinations of one pass out of the
                        // next.
                        MainStorageModel model = CreateModel(dc, listDefinition);

                        var calculator = new LoadCombinationsCalculator();
                        IList<LoadCombinationDefinition> serviceCombinations = calculator.GenerateServiceCombinations(model.LoadCaseDefinitions, dc);
                        // Clear before AddRange replaces rather than appends, so each list holds
                        // exactly the calculator's output for this code and these cases.
                        model.ServiceLoadCombinationDefinitions.Clear();
                        model.ServiceLoadCombinationDefinitions.AddRange(serviceCombinations);
                        IList<LoadCombinationDefinition> ultimateCombinations = calculator.GenerateUltimateCombinations(model.LoadCaseDefinitions, dc);
                        model.UltimateLoadCombinationDefinitions.Clear();
                        model.UltimateLoadCombinationDefinitions.AddRange(ultimateCombinations);

                        // The exporter gets the model only after both combination lists are
                        // replaced, and gets a new writer each time so text from earlier blocks is
                        // not repeated.
                        var exporter = new LoadCombinationExporter();
                        string combinationsText = exporter.Export(new ScriptLineWriter(), model);

                        // Header line names the design code in the current localization; the block
                        // text and a blank separator follow.
                        writer.WriteLine("// " + localization.AvailableDesignCodes[dc]);
                        writer.WriteLine(combinationsText);
                        writer.WriteLine();
                    }
                }

                // Pushes buffered text to the destination before the writer is disposed.
                writer.Flush();
            }
        }

        // ----- Private methods

        private MainStorageModel CreateModel(DesignCodeId id, LoadCaseSet caseTypes)
        {
            // Builds a model set to the given design code whose load cases are named by position:
            // for Dead, Live, Wind the cases are A = Dead, B = Live, C = Wind, each with an empty
            // second argument and false.
            var result = new MainStorageModel();

            result.ModelInfo.DesignCode = id;

            // Any cases the new model starts with are dropped so only the set's types remain, in
            // the set's order.
            result.LoadCaseDefinitions.Clear();
            char name = 'A';
            for (int i = 0; i < caseTypes.LoadCaseTypes.Count; i++)
            {
                // The sum is an int, so it is cast back to a character to give a letter: the
                // first case becomes "A", the second "B".
                char letter = (char)(name + i);
                string letterStr = letter.ToString(CultureInfo.InvariantCulture);
                LoadCaseType type = caseTypes.LoadCaseTypes[i];
                result.LoadCaseDefinitions.Add(new LoadCaseDefinition(letterStr, "", false, type));
            }

            return result;
        }

        private IList<LoadCaseSet> CreateLoadCaseLists()
        {
            // Dead appears in every set, joined by each of the 16 subsets of Live, Snow, Wind and
            // EQ, from all four down to none; the largest set has five cases, named A to E.
            var result = new List<LoadCaseSet>();

            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Snow, LoadCaseType.Wind, LoadCaseType.EQ));
            // Four-case sets, each leaving out one optional type: EQ, then Wind, Snow and Live.
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Snow, LoadCaseType.Wind));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Snow, LoadCaseType.EQ));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind, LoadCaseType.EQ));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind, LoadCaseType.EQ));

            // Three-case sets without EQ.
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Snow));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));

            // Three-case sets with EQ and one other optional type.
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Wind, LoadCaseType.EQ));

            // Dead with one optional type.
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Live));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Snow));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.Wind));
            result.Add(new LoadCaseSet(LoadCaseType.Dead, LoadCaseType.EQ));

            result.Add(new LoadCaseSet(LoadCaseType.Dead));

            return result;
        }

        // ----- Private classes

        private sealed class LoadCaseSet
        {
            /// <summary>
            /// Holds the params array as given; its order fixes the letters CreateModel assigns.
            /// </summary>
            private readonly IList<LoadCaseType> _loadCaseTypes;

            public LoadCaseSet(params LoadCaseType[] types)
            {
                _loadCaseTypes = types;
            }

            public IList<LoadCaseType> LoadCaseTypes
            {
                get { return _loadCaseTypes; }
            }
        }
    }
}
