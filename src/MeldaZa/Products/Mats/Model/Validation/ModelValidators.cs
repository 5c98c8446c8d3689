/*
 * Groups the model's validators behind one object. The constructor takes twelve validators and
 * throws ArgumentNullException for any null one. It exposes each through a typed read-only
 * property and also keeps all of them in one array of the base IValidator type. DisableAll and
 * EnableAll walk that array to switch the Enabled flag on every validator in one call, so the
 * typed properties and the bulk switch act on the same instances.
 */
namespace MeldaZa.Products.Mats.Model.Validation
{
    using System;
    using CoreAssets.Infrastructure.Extensions;
    using Mats.Model.Validation.API;

    internal sealed class ModelValidators : IModelValidators
    {
        /// <summary>
        /// Holds the same twelve instances as the properties. A new validator must be added both as
        /// a property and to this array, or DisableAll and EnableAll will skip it.
        /// </summary>
        private readonly IValidator[] validators;

        public ModelValidators(IColumnValidator columnValidator,
                               IDesignParametersValidator designParametersValidator, ISoilValidator soilValidator,
                               IConcreteValidator concreteValidator, IReinforcementValidator reinforcementValidator,
                               INodalSpringValidator nodalSpringValidator,
                               ISlavedNodeValidator slavedNodeValidator,
                               ISlabValidator slabValidator, ILoadCaseValidator loadCaseValidator,
                               ILoadCombinationValidator loadCombinationValidator, IPileValidator pileValidator,
                               IGridLineValidator gridLineValidator)
        {
            // The null checks run one by one in this order, so with several null arguments the
            // exception names the first null argument checked here.
            this.ColumnValidator = columnValidator ?? throw new ArgumentNullException(nameof(columnValidator));
            this.DesignParametersValidator = designParametersValidator ??
                                             throw new ArgumentNullException(nameof(designParametersValidator));
            this.SoilValidator = soilValidator ?? throw new ArgumentNullException(nameof(soilValidator));
            this.ConcreteValidator = concreteValidator ?? throw new ArgumentNullException(nameof(concreteValidator));
            this.ReinforcementValidator = reinforcementValidator ?? throw new ArgumentNullException(nameof(reinforcementValidator));
            this.GridLineValidator = gridLineValidator ?? throw new ArgumentNullException(nameof(gridLineValidator));
            this.NodalSpringValidator = nodalSpringValidator ?? throw new ArgumentNullException(nameof(nodalSpringValidator));
            this.SlavedNodeValidator = slavedNodeValidator ?? throw new ArgumentNullException(nameof(slavedNodeValidator));
            this.SlabValidator = slabValidator ?? throw new ArgumentNullException(nameof(slabValidator));
            this.LoadCaseValidator = loadCaseValidator ?? throw new ArgumentNullException(nameof(loadCaseValidator));
            this.LoadCombinationValidator = loadCombinationValidator ?? throw new ArgumentNullException(nameof(loadCombinationValidator));
            this.PileValidator = pileValidator ?? throw new ArgumentNullException(nameof(pileValidator));
            // The array is built only after every null check has passed, so it never holds a null.
            // Its order differs from the parameter order, with GridLineValidator last, and this is
            // the order in which the bulk switches visit the validators.
            this.validators = new IValidator[]
                              {
                                  this.ColumnValidator, this.DesignParametersValidator,
                                  this.SoilValidator,
                                  this.ConcreteValidator, this.ReinforcementValidator,
                                  this.NodalSpringValidator, this.SlavedNodeValidator, this.SlabValidator,
                                  this.LoadCaseValidator, this.LoadCombinationValidator, this.PileValidator,
                                  this.GridLineValidator
                              };
        }

        public IColumnValidator ColumnValidator { get; }
        public IDesignParametersValidator DesignParametersValidator { get; }
        public ISoilValidator SoilValidator { get; }
        public IConcreteValidator ConcreteValidator { get; }
        public IReinforcementValidator ReinforcementValidator { get; }
        public IGridLineValidator GridLineValidator { get; }
        public INodalSpringValidator NodalSpringValidator { get; }
        public ISlavedNodeValidator SlavedNodeValidator { get; }
        public ISlabValidator SlabValidator { get; }
        public ILoadCaseValidator LoadCaseValidator { get; }
        public ILoadCombinationValidator LoadCombinationValidator { get; }
        public IPileValidator PileValidator { get; }

        /// <summary>
        /// Sets Enabled to false on each validator in the array; a validator that was already
        /// disabled stays disabled.
        /// </summary>
        public void DisableAll()
        {
            this.validators.ForEachItem(item => item.Enabled = false);
        }

        /// <summary>
        /// Sets Enabled to true on all twelve validators, including any that were disabled one at a
        /// time through their own property.
        /// </summary>
        public void EnableAll()
        {
            this.validators.ForEachItem(item => item.Enabled = true);
        }
    }
}
