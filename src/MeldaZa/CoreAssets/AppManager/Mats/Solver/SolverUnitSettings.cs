namespace MeldaZa.CoreAssets.AppManager.Mats.Solver
{
    using Units;

    /// <summary>
    /// The units the solver reads its input in and writes its results in.
    /// </summary>
    public sealed class SolverUnitSettings
    {
        public LengthUnit MAT_LENGTH_UNIT { get; private set; }

        /// <summary>
        /// Thicknesses and displacements.
        /// </summary>
        public LengthUnit MAT_THICKNESS_UNIT { get; private set; }

        public ForceUnit MAT_FORCE_UNIT { get; private set; }

        public MomentUnit MAT_MOMENT_UNIT { get; private set; }

        /// <summary>
        /// Soil pressures.
        /// </summary>
        public ForcePerAreaUnit MAT_QA_UNIT { get; private set; }

        public MomentPerLengthUnit MAT_MOM_PER_LENGTH { get; private set; }

        public AreaPerLengthUnit MAT_AREA_PER_LENGTH { get; private set; }

        /// <summary>
        /// US customary: ft, in, kip, kip-ft, ksf, kip-ft/ft and in²/ft, the units of the reference
        /// model the solver gets.
        /// </summary>
        public static SolverUnitSettings CreateImperial()
        {
            return new SolverUnitSettings
            {
                MAT_LENGTH_UNIT = LengthUnit.Foot,
                MAT_THICKNESS_UNIT = LengthUnit.Inch,
                MAT_FORCE_UNIT = ForceUnit.KiloPoundForce,
                MAT_MOMENT_UNIT = MomentUnit.FootKiloPoundForce,
                MAT_QA_UNIT = ForcePerAreaUnit.KiloPoundForcePerSquareFoot,
                MAT_MOM_PER_LENGTH = MomentPerLengthUnit.FootKiloPoundForcePerFoot,
                MAT_AREA_PER_LENGTH = AreaPerLengthUnit.InchSquaredPerFoot
            };
        }
    }
}
