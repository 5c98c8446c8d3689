/*
 * Exercises the project model's round trips: a stored model saved to a project file and loaded
 * back through the loader and the converter, a legacy file opened as an editable model, settings
 * written to XML and read back by a second manager, and a loaded model converted to user default
 * units. Each instance creates its own temporary folder, and every settings manager it builds
 * points at the same settings.xml file in it. Project() assembles an empty project context from
 * these pieces, and the validation, shell and execute tests reuse it.
 */
using System;
using System.IO;
using System.Linq;
using App.Factories;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Storage;
using StorageContracts;
using Xunit;

namespace Program.Tests.ProductModel
{
    public class ProductModelTests
    {
        private readonly ApplicationFacade facade = new ApplicationFacade();
        private readonly DefaultUndoManager undoManager = new DefaultUndoManager();
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// Each call makes a new provider on the same file, so a manager built later reads what an
        /// earlier one wrote; the settings test depends on this.
        /// </summary>
        private SettingsManager Settings()
        {
            var provider = new XMLSettingsProvider(Path.Combine(folder, "settings.xml"), new LocalCacheProvider());
            return new SettingsManager(Logger.Instance, provider, provider);
        }

        private StorageModelConverter Converter() => new StorageModelConverter(undoManager, facade);

        internal ProjectContext Project() => new ProjectContext(new EmptyProjectProvider(undoManager, Settings(), facade), Converter(), undoManager);

        [Fact]
        public void ProjectFileOpensAsTheEditableModelAndConvertsBack()
        {
            var path = Path.Combine(folder, "Project.mats");
            var saved = ModelFactory.Create(UnitSystem.SIMetric, DesignCodeId.ACI31814);
            using (var provider = new InputStorageProviderFactory().Create(path))
            {
                // The save reports its outcome through Success, and the provider is disposed
                // before the file is opened again for loading.
                Assert.True(facade.StorageFacade.Save(provider, new EmptyMatsStorageCallback(), saved, new WriteOptions(false)).Success);
            }

            MatsModel model;
            using (var loader = new DefaultProjectLoader(facade.StorageFacade, new EmptyMatsStorageCallback(), new InputStorageProviderFactory().Create(path)))
            {
                // The loader yields the stored form as MainStorageModel, and the converter turns
                // it into the editable MatsModel.
                model = Converter().Convert(loader.Load().MainStorageModel);
            }

            // Converting the editable model back to the stored form lets the asserts below compare
            // values that went all the way round.
            var back = Converter().Convert(model);

            Assert.Equal(UnitSystem.SIMetric, model.ModelInfo.UnitSystem);
            // On the editable side, a slab definition refers to soil and concrete definitions that
            // are compared through their Label.
            Assert.Equal(saved.SlabDefinitions.Select(s => s.Label + s.Soil + s.Concrete), model.SlabDefinitions.Select(s => s.Label + s.Soil.Label + s.Concrete.Label));
            Assert.Equal(saved.SoilDefinitions.Select(s => s.SubgradeModulus), model.SoilDefinitions.Select(s => s.SubgradeModulus));
            // Concrete, combination and pile values are checked on the model converted back, not
            // on the editable one.
            Assert.Equal(saved.ConcreteDefinitions.Select(c => c.Label + c.CompressiveStrength), back.ConcreteDefinitions.Select(c => c.Label + c.CompressiveStrength));
            Assert.Equal(saved.UltimateLoadCombinationDefinitions.Select(c => c.Label), back.UltimateLoadCombinationDefinitions.Select(c => c.Label));
            Assert.Equal(saved.PileDefinitions.Select(p => p.SpringConstant), back.PileDefinitions.Select(p => p.SpringConstant));
        }

        // A slab definition's offset, as read from the stored project, is kept by its copies.
        [Fact]
        public void CopiesOfASlabDefinitionKeepItsOffset()
        {
            var stored = ModelFactory.Create(UnitSystem.SIMetric, DesignCodeId.ACI31814);
            // The offset is set on the stored definition before conversion, so it reaches the
            // editable definition only through the converter.
            stored.SlabDefinitions[0].Offset = 0.25;
            var definition = Converter().Convert(stored).SlabDefinitions[0];

            // Both copy routes are checked, ModelCopy and the copy constructor, because each has
            // to carry the offset on its own.
            Assert.Equal(0.25, ((SlabDefinitionModel)definition.ModelCopy()).Offset);
            Assert.Equal(0.25, new SlabDefinitionModel(definition).Offset);
        }

        [Fact]
        public void LegacyProjectOpensAsTheEditableModel()
        {
            var callback = new EmptyMatsStorageCallback();
            // The threshold is raised to the largest int, so no element count can exceed it.
            callback.LegacyImportOptions.LargeNumberOfElementsThreshold = int.MaxValue;
            MatsModel model;
            // Small.ma8 is read from ProjectData/Data beside the test assembly.
            using (var loader = new LegacyProjectLoader(facade.StorageFacade, callback, File.OpenRead(Path.Combine(Path.GetDirectoryName(typeof(ProductModelTests).Assembly.Location), "ProjectData", "Data", "Small.ma8"))))
            {
                Assert.True(loader.TreatAsNewProject);
                model = Converter().Convert(loader.Load().MainStorageModel);
            }

            var slab = model.SlabDefinitions.Single();
            // The legacy file holds exactly one slab definition, whose soil and concrete resolve
            // to the named definitions.
            Assert.Equal(new object[] { "T24", "Soil1", "Con1" }, new object[] { slab.Label, slab.Soil.Label, slab.Concrete.Label });
        }

        [Fact]
        public void SettingsAreSavedToTheSettingsFileAndReadBack()
        {
            var settings = Settings();
            var file = Path.Combine(folder, "settings.xml");
            settings.StartupDefaultUnitSystem = UnitSystem.SIMetric;
            settings.LastImportExportPath = folder;
            var recent = new RecentProjectsManager(settings);
            recent.AddNew(file);
            // This path names a file that does not exist; the list read back holds only the
            // settings file, which does exist.
            recent.AddNew(Path.Combine(folder, "Missing.mats"));

            // A second manager on the same file, so the asserts read what was written rather than
            // the first object's state.
            var read = Settings();
            var readRecent = new RecentProjectsManager(read);
            readRecent.Initialize();
            Assert.Equal(UnitSystem.SIMetric, read.StartupDefaultUnitSystem);
            Assert.Equal(folder, read.LastImportExportPath);
            Assert.Equal(new[] { file }, readRecent.RecentProjects.Select(item => item.FullPath));
        }

        [Fact]
        public void UserDefaultUnitsConvertALoadedModel()
        {
            var model = ModelFactory.Create(UnitSystem.SIMetric, DesignCodeId.ACI31814);
            var thickness = model.SlabDefinitions[0].Thickness;
            var settings = Settings();
            var units = model.SIMetricModelAttributes.Clone();
            // Only the slab thickness unit is changed, to centimetres, in a clone of the model's
            // SI attributes.
            units.SlabThickness = new AttributeData("Centimeter", 1);
            settings.UserDefaultSIMetricUnits = units;

            var converted = new UserDefaultUnitsHelper(settings).ChangeToDefaultUnits(model);

            // The expected thickness is a tenth of the stored number, compared to 6 decimal
            // places: a stored 300 becomes 30.
            Assert.Equal(thickness / 10, converted.SlabDefinitions[0].Thickness, 6);
            Assert.Equal("Centimeter", converted.SIMetricModelAttributes.SlabThickness.UnitName);
        }
    }
}
