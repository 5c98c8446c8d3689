/*
 * Tests project data. It covers saving and loading through ApplicationFacade's storage facade,
 * refusing a file that holds only newer entries, and reading a legacy archive or rejecting a
 * damaged one. It also covers the storage and capacity validators and the octagonal template.
 * DefaultModel builds a model through ModelFactory for DesignCodeId.ACI31814 in the chosen unit
 * system. Several tests rely on the definitions it fills in, such as soils, piles, combinations
 * and drafting settings.
 */
using System;
using System.IO;
using System.Linq;
using App.Factories;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.File.Input;
using MeldaZa.CoreAssets.Storage.Input;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Storage;
using ModelSupport;
using OctagonalTemplates;
using StorageContracts;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace ProjectData
{
    public class ProjectDataTests
    {
        private static MainStorageModel DefaultModel(UnitSystem unitSystem = UnitSystem.USCustomary)
        {
            return ModelFactory.Create(unitSystem, DesignCodeId.ACI31814);
        }

        [Fact]
        public void SavedProjectOpensWithTheSameDefinitions()
        {
            var facade = new ApplicationFacade();
            var model = DefaultModel(UnitSystem.SIMetric);
            // The outline repeats its first point to close, so four points are expected back.
            model.Shapes.Add(new Shape(new[] { new PolygonGeometry(new[] { new Point(0, 0), new Point(5, 0), new Point(5, 5), new Point(0, 0) }, false) }, "Slab1", null));
            model.Nodes.Add(new Node(new Point(2, 2), NodeType.Free) { ColumnLabel = "Col1" });
            // One MemoryStream backs both providers, so the load reads the bytes that the save
            // wrote.
            var stream = new MemoryStream();

            var saved = facade.StorageFacade.Save(new FileInputStorageProvider(stream, true), new EmptyMatsStorageCallback(), model, new WriteOptions(false));
            var loaded = facade.StorageFacade.Load(new FileInputStorageProvider(stream, true), new EmptyMatsStorageCallback());

            Assert.True(saved.Success);
            Assert.True(loaded.IsValid);
            var read = loaded.MainStorageModel;
            Assert.Equal(UnitSystem.SIMetric, read.ModelInfo.UnitSystem);
            Assert.Equal(DesignCodeId.ACI31814, read.ModelInfo.DesignCode);
            // Soils are compared as label joined with subgrade modulus, in list order.
            Assert.Equal(model.SoilDefinitions.Select(s => s.Label + s.SubgradeModulus), read.SoilDefinitions.Select(s => s.Label + s.SubgradeModulus));
            Assert.Equal(model.PileDefinitions[0].SpringConstant, read.PileDefinitions[0].SpringConstant);
            Assert.Equal(model.UltimateLoadCombinationDefinitions[0].LoadCaseCoefficients[0].Coefficient, read.UltimateLoadCombinationDefinitions[0].LoadCaseCoefficients[0].Coefficient);
            Assert.Equal(4, read.Shapes[0].Polygons[0].Points.Count);
            Assert.Equal("Col1", read.Nodes[0].ColumnLabel);
            Assert.Equal(model.DraftingSettings.SnappingSettings.SnapSpacingX, read.DraftingSettings.SnappingSettings.SnapSpacingX);
        }

        [Fact]
        public void FileHoldingOnlyNewerEntriesIsNotLoaded()
        {
            var stream = new MemoryStream();
            var provider = new FileInputStorageProvider(stream, true);
            // The storage holds only one entry, a single byte under a version 2.0.0 path. The load
            // is expected to be invalid and to give no model.
            var storage = provider.CreateStorage(new InputStorageMetadata("Mat", "9.0.0", DateTime.Now, DateTime.Now, EncryptionMethod.None));
            storage.CreateEntry("Version_2.0.0/MainModel.xml", new Version(2, 0, 0)).WriteData(new MemoryStream(new byte[] { 1 }));
            provider.SaveData(storage, null);

            var loaded = new ApplicationFacade().StorageFacade.Load(new FileInputStorageProvider(stream, true), new EmptyMatsStorageCallback());

            Assert.False(loaded.IsValid);
            Assert.Null(loaded.MainStorageModel);
        }

        /// <summary>
        /// Data/Small.ma8 is a legacy archive (schema 14): one 10 x 8 slab cell of thickness T24 on
        /// Soil1 with a surface load in case B, column Col1 with a -100 point load in case A at
        /// (10, 8), load cases DL and LL, and combinations U1 (1.2, 1.6) and S1 (1.0, 1.0).
        /// </summary>
        [Fact]
        public void LegacyProjectIsReadThroughTheStorageFacade()
        {
            var callback = new EmptyMatsStorageCallback();
            // int.MaxValue means the element count never reaches the large-number threshold during
            // this import.
            callback.LegacyImportOptions.LargeNumberOfElementsThreshold = int.MaxValue;
            LoadResult loaded;
            // The archive is read from ProjectData/Data beside the test assembly, so it has to be
            // copied to the build output.
            using (var stream = File.OpenRead(Path.Combine(Path.GetDirectoryName(typeof(ProjectDataTests).Assembly.Location), "ProjectData", "Data", "Small.ma8")))
            {
                loaded = new ApplicationFacade().StorageFacade.LoadLegacy(stream, callback);
            }

            Assert.True(loaded.IsValid);
            var model = loaded.MainStorageModel;
            Assert.Equal(UnitSystem.USCustomary, model.ModelInfo.UnitSystem);
            Assert.Equal(DesignCodeId.ACI31814, model.ModelInfo.DesignCode);
            var slab = model.SlabDefinitions.Single();
            Assert.Equal(new object[] { "T24", 24.0, "Soil1", "Con1", "Reinf1", "Des1" }, new object[] { slab.Label, slab.Thickness, slab.Soil, slab.Concrete, slab.Reinforcement, slab.DesignParameters });
            // X coordinates of the closed outline: 0, 10, 10, 0 and back to 0, matching the
            // 10-wide cell.
            Assert.Equal(new[] { 0.0, 10.0, 10.0, 0.0, 0.0 }, model.Shapes.Single().Polygons.Single().Points.Select(p => p.X));
            Assert.Equal("B", model.Shapes[0].SurfaceLoads.Single().LoadCase);
            var node = model.Nodes.Single();
            Assert.Equal(new[] { 10.0, 8.0, -100.0 }, new[] { node.Location.X, node.Location.Y, node.ConcentratedLoads.Single().Pz });
            Assert.Equal("Col1", node.ColumnLabel);
            Assert.Equal(new[] { "A", "B" }, model.LoadCaseDefinitions.Select(c => c.Case));
            // Compared at 6 decimal places rather than exactly.
            Assert.Equal(1.6, model.UltimateLoadCombinationDefinitions.Single().LoadCaseCoefficients[1].Coefficient, 6);
            Assert.Equal("S1", model.ServiceLoadCombinationDefinitions.Single().Label);
        }

        [Fact]
        public void DamagedLegacyFileIsRejected()
        {
            var bytes = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(ProjectDataTests).Assembly.Location), "ProjectData", "Data", "Small.ma8"));

            // Only the first half of the archive's bytes is passed. Any exception type satisfies
            // the test.
            Assert.ThrowsAny<Exception>(() => new ApplicationFacade().StorageFacade.LoadLegacy(new MemoryStream(bytes, 0, bytes.Length / 2), new EmptyMatsStorageCallback()));
        }

        [Fact]
        public void DefaultModelPassesValidation()
        {
            Assert.True(new StorageModelValidator(new MatsLimits()).Validate(DefaultModel()).IsValid);
        }

        [Fact]
        public void ShapeOnAnUndefinedSlabFailsValidation()
        {
            var model = DefaultModel();
            // The shape names slab "Missing", which the default model has no definition for.
            // Exactly one error naming it is expected.
            model.Shapes.Add(new Shape(new[] { new PolygonGeometry(new[] { new Point(0, 0), new Point(1, 0), new Point(1, 1) }, false) }, "Missing", null));

            var result = new StorageModelValidator(new MatsLimits()).Validate(model);

            Assert.False(result.IsValid);
            Assert.Contains("Missing", result.Errors.Single().ErrorMessage);
        }

        [Fact]
        public void CapacityLimitsAreCheckedPerDirectionAndForCombinationsTogether()
        {
            var limits = new MatsLimits();
            var model = DefaultModel();
            // The loop runs with <=, so it adds GridLinesPerDirection + 1 non-horizontal lines,
            // one over the limit. The second loop adds exactly TotalLoadCombinations service
            // combinations. Together with the default model's ultimate combinations, that passes
            // the combined limit, giving the second of the two expected errors.
            for (int i = 0; i <= limits.GridLinesPerDirection; i++)
            {
                model.GridLines.Add(new GridLine(i, 1, i.ToString(), false));
            }

            for (int i = 0; i < limits.TotalLoadCombinations; i++)
            {
                model.ServiceLoadCombinationDefinitions.Add(new LoadCombinationDefinition("S" + i, LoadCombinationLevel.Service, new System.Collections.Generic.List<LoadCaseCoefficient>()));
            }

            var result = new MatsCapacityValidator(limits).Validate(model);

            Assert.Equal(2, result.Errors.Count);
        }

        [Fact]
        public void DuplicateLabelsFailUnlessImporting()
        {
            var model = DefaultModel();
            // The clone keeps the label, so the model now has two soils with the same label.
            model.SoilDefinitions.Add(model.SoilDefinitions[0].Clone());
            var validator = new StorageModelValidator(new MatsLimits());

            Assert.False(validator.Validate(model).IsValid);
            // With this flag set, the duplicate-label rule is skipped and the same model passes.
            validator.SkipRulesNotRelatedToImporting = true;
            Assert.True(validator.Validate(model).IsValid);
        }

        [Fact]
        public void OctagonalTemplateBuildsItsModel()
        {
            var engine = TemplateEngineFactory.Create(OctagonalTemplateFactory.CreatePlainOctagonalTemplate(), null, UnitSystem.USCustomary, DesignCodeId.ACI31814, null);
            engine.SetParameterValues();

            var model = engine.Execute();

            // Nine points: eight corners plus the repeated first point that closes the outline.
            Assert.Equal(9, model.Shapes.Single().Polygons.Single().Points.Count);
            Assert.Equal("Slab1", model.Shapes[0].SlabLabel);
            Assert.Equal(4, model.GridLines.Count);
            // The horizontal lines are sorted before comparing, so their order in the model does
            // not affect the test.
            Assert.Equal(new[] { -10.0, 10.0 }, model.GridLines.Where(g => g.IsHorizontal).Select(g => g.Location).OrderBy(x => x));
            Assert.Equal("Col1", model.Nodes.Single().ColumnLabel);
            Assert.True(new StorageModelValidator(new MatsLimits()).Validate(model).IsValid);
        }

        [Fact]
        public void TemplateParameterValidatorRejectsANonPositiveLength()
        {
            var engine = TemplateEngineFactory.Create(OctagonalTemplateFactory.CreatePlainOctagonalTemplate(), null, UnitSystem.USCustomary, DesignCodeId.ACI31814, null);

            // Parameter L accepts 12.0 and rejects -1.0 with the message checked below.
            Assert.True(engine.Validate("L", 12.0, out _));
            Assert.False(engine.Validate("L", -1.0, out var message));
            Assert.Equal("The length must be greater than zero.", message);
        }
    }
}
