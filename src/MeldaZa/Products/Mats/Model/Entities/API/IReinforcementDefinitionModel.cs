using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    /// <summary>
    /// Reinforcement material definition with yield strength and Young's modulus.
    /// </summary>
    interface IReinforcementDefinitionModel : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        /// <summary>
        /// Yield Strength (Fy)
        /// </summary>    
        double YieldStrength { get; set; }

        /// <summary>
        /// Young's modulus
        /// </summary>
        double YoungModulus { get; set; }
    }
}
