/*
 * Carries the solver's numeric limits and the reinforcement basis as a data contract whose eight
 * members are serialized. A copy constructor duplicates them.
 */
using System;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// The contract namespace is part of the serialized XML, so changing it stops previously
    /// written data from matching this type.
    /// </summary>
    [DataContract(Namespace = "https://mats.example/schemas/xml/mats/model/common/201807")]
    public sealed class SolverParameters
    {
        /// <summary>
        /// Because this is a const, referencing assemblies embed 10 at build time. Nothing in this
        /// class assigns it, and a new instance starts with MaxAllowedAspectRatio 0.
        /// </summary>
        public const double DefaultMaxAllowedAspectRatio = 10;

        public SolverParameters()
        { }

        /// <summary>
        /// Throws ArgumentNullException on null and copies all eight members. A member added later
        /// needs a line here as well as its DataMember attribute to round-trip.
        /// </summary>
        public SolverParameters(SolverParameters other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            MaximumNumberOfIterations = other.MaximumNumberOfIterations;
            MaximumAllowedServiceDisplacement = other.MaximumAllowedServiceDisplacement;
            MinimumRatioOfSoilContactAreaInitialSoilSupportedArea = other.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea;
            MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles = other.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles;
            MatUpliftOccursForPositiveNodalDisplacementExceeding = other.MatUpliftOccursForPositiveNodalDisplacementExceeding;
            ComputeRequiredReinforcementBasedOn = other.ComputeRequiredReinforcementBasedOn;
            MaximumMeshSize = other.MaximumMeshSize;
            MaxAllowedAspectRatio = other.MaxAllowedAspectRatio;
        }

        [DataMember]
        public int MaximumNumberOfIterations { get; set; }

        [DataMember]
        public double MaximumAllowedServiceDisplacement { get; set; }

        [DataMember]
        public double MinimumRatioOfSoilContactAreaInitialSoilSupportedArea { get; set; }

        [DataMember]
        public double MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles { get; set; }

        [DataMember]
        public double MatUpliftOccursForPositiveNodalDisplacementExceeding { get; set; }

        [DataMember]
        public ComputeRequiredReinforcementBasedOn ComputeRequiredReinforcementBasedOn { get; set; }

        [DataMember]
        public double MaximumMeshSize { get; set; }

        [DataMember]
        public double MaxAllowedAspectRatio { get; set; }
    }
}
