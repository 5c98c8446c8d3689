/*
 * Supplies default definition models for a project. Each getter builds a fresh storage model
 * through ModelFactory.Create from the project's unit system, design code and units, takes the
 * first definition of the requested kind and turns it into its model type. Because the storage
 * model is rebuilt on every call, a getter always reflects the project's current units and
 * settings.
 */
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Storage;
using System.Linq;

namespace MeldaZa.Products.Mats.Model.Localization
{
    /// <summary>
    /// Provides the default definitions of the Mats model.
    /// </summary>
    internal sealed class DefaultDefinitionsProvider : IDefaultDefinitionsProvider
    {
        /// <summary>
        /// The project whose model supplies the units, unit system and design code for every
        /// default lookup.
        /// </summary>
        private readonly IProjectContext project;

        public DefaultDefinitionsProvider(IProjectContext project)
        {
            this.project = project;
        }

        public ColumnDefinitionModel GetDefaultColumnDefinition()
        {
            MainStorageModel model = GetModel();
            // First throws InvalidOperationException if the factory produced no column
            // definitions; the same holds for every getter below that uses First.
            return new ColumnDefinitionModel(model.ColumnDefinitions.First());
        }

        public PileDefinitionModel GetDefaultPileDefinition()
        {
            PileDefinition pileDefinition = GetModel().PileDefinitions.First();
            // The pile definition is converted together with the project's current model instead
            // of being passed to a model constructor.
            return StorageModelConverter.Convert(pileDefinition, project.Model);
        }

        public SlabDefinitionModel GetDefaultSlabDefinition()
        {
            MatsModel model = project.Model;
            // Only the slab itself comes from the factory defaults. Its soil, concrete,
            // reinforcement and design parameters are the first ones in the project's current
            // model, and each one is null when that list is empty.
            SlabDefinitionModel slabDefinition = new SlabDefinitionModel(GetModel().SlabDefinitions.First())
            {
                Soil = model.SoilDefinitions.FirstOrDefault(),
                Concrete = model.ConcreteDefinitions.FirstOrDefault(),
                Reinforcement = model.ReinforcementDefinitions.FirstOrDefault(),
                DesignParameters = model.DesignParametersDefinitions.FirstOrDefault()
            };
            return slabDefinition;
        }

        public SoilDefinitionModel GetDefaultSoilDefinition()
        {
            MainStorageModel model = GetModel();
            return new SoilDefinitionModel(model.SoilDefinitions.First());
        }

        public NodalSpringDefinitionModel GetDefaultNodalSpringDefinition()
        {
            MainStorageModel model = GetModel();
            return new NodalSpringDefinitionModel(model.NodalSpringDefinitions.First());
        }

        public SlavedNodeDefinitionModel GetDefaultSlavedNodeDefinition()
        {
            MainStorageModel model = GetModel();
            return new SlavedNodeDefinitionModel(model.SlavedNodeDefinitions.First());
        }

        public ConcreteDefinitionModel GetDefaultConcreteDefinition()
        {
            MainStorageModel model = GetModel();
            return new ConcreteDefinitionModel(model.ConcreteDefinitions.First());
        }

        public DesignParametersDefinitionModel GetDefaultDesignParametersDefinition()
        {
            MainStorageModel model = GetModel();
            return new DesignParametersDefinitionModel(model.DesignParametersDefinitions.First());
        }

        public ReinforcementDefinitionModel GetDefaultReinforcementDefinition()
        {
            MainStorageModel model = GetModel();
            return new ReinforcementDefinitionModel(model.ReinforcementDefinitions.First());
        }

        private MainStorageModel GetModel()
        {
            // The project's units are converted to ModelAttributes and passed along with the unit
            // system and design code. Changing any of them between calls changes the defaults the
            // next call returns.
            ModelAttributes modelAttributes = StorageConversionHelper.Convert(project.Model.Units);
            return ModelFactory.Create(project.Model.ModelInfo.UnitSystem, project.Model.ModelInfo.DesignCode, modelAttributes);
        }
    }
}
