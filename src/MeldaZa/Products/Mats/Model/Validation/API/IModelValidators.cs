/*
 * Gathers twelve per-entity validators behind one object, with whole-set calls to disable or
 * enable them.
 */
namespace MeldaZa.Products.Mats.Model.Validation.API
{
    interface IModelValidators
    {
        IColumnValidator ColumnValidator { get; }
        IDesignParametersValidator DesignParametersValidator { get; }

        ISoilValidator SoilValidator { get; }
        IConcreteValidator ConcreteValidator { get; }
        IReinforcementValidator ReinforcementValidator { get; }
        IGridLineValidator GridLineValidator { get; }
        INodalSpringValidator NodalSpringValidator { get; }
        ISlavedNodeValidator SlavedNodeValidator { get; }
        ISlabValidator SlabValidator { get; }
        ILoadCaseValidator LoadCaseValidator { get; }
        ILoadCombinationValidator LoadCombinationValidator { get; }
        IPileValidator PileValidator { get; }


        /// <summary>
        /// Acts on the whole set; IValidator also has its own Enabled flag for a single validator.
        /// </summary>
        void DisableAll();

        void EnableAll();
    }
}
