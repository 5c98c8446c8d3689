/*
 * Holds one unit set for each structural-engineering quantity, all built from the same UnitSystem
 * that is passed to the protected constructor. The constructor fills every quantity through its
 * protected setter, so a derived class can later replace any of these defaults with its own set.
 * The formatter properties near the end create a new formatter object on every read: one family
 * takes a digit count from 0 to 8, and two foot formatters take 64 or 32.
 */
namespace App.Units {
   using MeldaZa.CoreAssets.Units.Formatters;
   using MeldaZa.CoreAssets.Units;
   using MeldaZa.CoreAssets.Units.UnitSets;

   /// <summary>
   /// Abstract and only constructible through its protected constructor, so every instance is some
   /// derived settings class layered on UnitSetCatalog.
   /// </summary>
   internal abstract class UnitSettings : UnitSetCatalog {
      private IUnitSet direction;

      private IUnitSet displacementRotation;

      private IUnitSet displacementTranslation;

      private IUnitSet force;

      private IUnitSet forcePerUnitLength;

      private IUnitSet linearSpringStiffness;

      private IUnitSet forcePerUnitArea;

      private IUnitSet soilModulus;

      private IUnitSet soilStress;

      private IUnitSet materialDensity;

      /// <summary>
      /// Nothing in this class assigns this flag, so it keeps the default false unless a derived
      /// class sets it through IsMaterialDensitySupported.
      /// </summary>
      private bool isMaterialDensitySupported;

      private IUnitSet materialModulus;

      private IUnitSet materialStrength;

      private IUnitSet materialStrain;

      private IUnitSet materialStress;

      private IUnitSet materialWeight;

      private IUnitSet moment;

      private IUnitSet momentPerUnitLength;

      private IUnitSet poissonRatio;

      private IUnitSet reinforcementArea;

      private IUnitSet reinforcementAreaPerUnitLength;

      private IUnitSet reinforcementRatio;

      private IUnitSet rotationalSpringStiffness;

      private IUnitSet sectionDimension;

      private IUnitSet structureDimension;

      private IUnitSet loadCaseCoefficient;

      private IUnitSet densityAndUnitWeightUnitSet;

      /// <summary>
      /// Base constructors run before derived constructor bodies, so these assignments are defaults
      /// that a derived class can overwrite. Each property gets its own new instance even where the
      /// type repeats, so DisplacementTranslation, SectionDimension and StructureDimension never
      /// share one LengthUnitSet object.
      /// </summary>
      protected UnitSettings(UnitSystem unitSystem) {
         // Direction and DisplacementRotation both measure angles but stay separate objects, so
         // one can be replaced without touching the other.
         this.Direction                      = new AngleUnitSet(unitSystem);
         this.DisplacementRotation           = new AngleUnitSet(unitSystem);
         this.DisplacementTranslation        = new LengthUnitSet(unitSystem);
         this.Force                          = new ForceUnitSet(unitSystem);
         this.ForcePerUnitLength             = new ForcePerLengthUnitSet(unitSystem);
         // Linear spring stiffness has the same force-per-length dimension as ForcePerUnitLength,
         // so it reuses that set type.
         this.LinearSpringStiffness          = new ForcePerLengthUnitSet(unitSystem);
         this.ForcePerUnitArea               = new ForcePerAreaUnitSet(unitSystem);
         // Soil modulus is modelled as force per volume, the same set type that MaterialWeight
         // uses below.
         this.SoilModulus                    = new ForcePerVolumeUnitSet(unitSystem);
         this.SoilStress                     = new ForcePerAreaUnitSet(unitSystem);
         // A mass-per-volume set is assigned here even though IsMaterialDensitySupported is still
         // false at this point.
         this.MaterialDensity                = new MassPerVolumeUnitSet(unitSystem);
         this.MaterialModulus                = new ForcePerAreaUnitSet(unitSystem);
         this.MaterialStrength               = new ForcePerAreaUnitSet(unitSystem);
         // Strain, Poisson ratio, reinforcement ratio and load case coefficient are all unitless,
         // so each of them gets a DimensionlessUnitSet.
         this.MaterialStrain                 = new DimensionlessUnitSet(unitSystem);
         this.MaterialStress                 = new ForcePerAreaUnitSet(unitSystem);
         this.MaterialWeight                 = new ForcePerVolumeUnitSet(unitSystem);
         this.Moment                         = new MomentUnitSet(unitSystem);
         this.MomentPerUnitLength            = new MomentPerLengthUnitSet(unitSystem);
         this.PoissonRatio                   = new DimensionlessUnitSet(unitSystem);
         this.ReinforcementArea              = new AreaUnitSet(unitSystem);
         this.ReinforcementAreaPerUnitLength = new AreaPerLengthUnitSet(unitSystem);
         this.ReinforcementRatio             = new DimensionlessUnitSet(unitSystem);
         // Rotational stiffness is moment per angle, unlike the force-per-length type used for
         // linear springs.
         this.RotationalSpringStiffness      = new MomentPerAngleUnitSet(unitSystem);
         this.SectionDimension               = new LengthUnitSet(unitSystem);
         this.StructureDimension             = new LengthUnitSet(unitSystem);
         this.LoadCaseCoefficient            = new DimensionlessUnitSet(unitSystem);
         // The property and the set type share one name, so the left side names the property and
         // the right side names the type.
         this.DensityAndUnitWeightUnitSet    = new DensityAndUnitWeightUnitSet(unitSystem);
      }

      /// <summary>
      /// Every quantity property follows this pattern: a public getter and a setter that only this
      /// class and its subclasses can call. Outside code can read the chosen set but cannot swap
      /// it.
      /// </summary>
      public IUnitSet Direction {
         get => this.direction;
         protected set => this.direction = value;
      }

      public IUnitSet DisplacementRotation {
         get => this.displacementRotation;
         protected set => this.displacementRotation = value;
      }

      public IUnitSet DisplacementTranslation {
         get => this.displacementTranslation;
         protected set => this.displacementTranslation = value;
      }

      public IUnitSet Force {
         get => this.force;
         protected set => this.force = value;
      }

      public IUnitSet ForcePerUnitLength {
         get => this.forcePerUnitLength;
         protected set => this.forcePerUnitLength = value;
      }

      public IUnitSet LinearSpringStiffness {
         get => this.linearSpringStiffness;
         protected set => this.linearSpringStiffness = value;
      }

      public IUnitSet ForcePerUnitArea {
         get => this.forcePerUnitArea;
         protected set => this.forcePerUnitArea = value;
      }

      public IUnitSet SoilModulus {
         get => this.soilModulus;
         protected set => this.soilModulus = value;
      }

      public IUnitSet SoilStress {
         get => this.soilStress;
         protected set => this.soilStress = value;
      }

      public IUnitSet MaterialDensity {
         get => this.materialDensity;
         protected set => this.materialDensity = value;
      }

      /// <summary>
      /// Read together with MaterialDensity: the set always exists, but this flag stays false
      /// unless a derived class turns it on.
      /// </summary>
      public bool IsMaterialDensitySupported {
         get => this.isMaterialDensitySupported;
         protected set => this.isMaterialDensitySupported = value;
      }

      public IUnitSet MaterialModulus {
         get => this.materialModulus;
         protected set => this.materialModulus = value;
      }

      public IUnitSet MaterialStrength {
         get => this.materialStrength;
         protected set => this.materialStrength = value;
      }

      public IUnitSet MaterialStrain {
         get => this.materialStrain;
         protected set => this.materialStrain = value;
      }

      public IUnitSet MaterialStress {
         get => this.materialStress;
         protected set => this.materialStress = value;
      }

      public IUnitSet MaterialWeight {
         get => this.materialWeight;
         protected set => this.materialWeight = value;
      }

      public IUnitSet Moment {
         get => this.moment;
         protected set => this.moment = value;
      }

      public IUnitSet MomentPerUnitLength {
         get => this.momentPerUnitLength;
         protected set => this.momentPerUnitLength = value;
      }

      public IUnitSet PoissonRatio {
         get => this.poissonRatio;
         protected set => this.poissonRatio = value;
      }

      public IUnitSet ReinforcementArea {
         get => this.reinforcementArea;
         protected set => this.reinforcementArea = value;
      }

      public IUnitSet ReinforcementAreaPerUnitLength {
         get => this.reinforcementAreaPerUnitLength;
         protected set => this.reinforcementAreaPerUnitLength = value;
      }

      public IUnitSet ReinforcementRatio {
         get => this.reinforcementRatio;
         protected set => this.reinforcementRatio = value;
      }

      public IUnitSet RotationalSpringStiffness {
         get => this.rotationalSpringStiffness;
         protected set => this.rotationalSpringStiffness = value;
      }

      public IUnitSet SectionDimension {
         get => this.sectionDimension;
         protected set => this.sectionDimension = value;
      }

      public IUnitSet StructureDimension {
         get => this.structureDimension;
         protected set => this.structureDimension = value;
      }

      public IUnitSet LoadCaseCoefficient {
         get => this.loadCaseCoefficient;
         protected set => this.loadCaseCoefficient = value;
      }

      public IUnitSet DensityAndUnitWeightUnitSet {
         get => this.densityAndUnitWeightUnitSet;
         protected set => this.densityAndUnitWeightUnitSet = value;
      }

      /// <summary>
      /// Expression-bodied, so each read builds a new FloatingPointUnitValueFormatter. Two reads
      /// give two distinct objects, and a subclass that needs one shared instance must keep it in
      /// its own field. The constructor argument equals the digit count in the property name, here
      /// 0.
      /// </summary>
      protected IUnitValueFormatter ZeroDecimalDigitUnitValueFormatter => new FloatingPointUnitValueFormatter(0);

      protected IUnitValueFormatter OneDecimalDigitUnitValueFormatter => new FloatingPointUnitValueFormatter(1);

      protected IUnitValueFormatter TwoDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(2);

      protected IUnitValueFormatter ThreeDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(3);

      /// <summary>
      /// Same pattern as the other decimal formatters, with argument 4; the family covers every
      /// count from 0 through 8 with no gaps.
      /// </summary>
      protected IUnitValueFormatter FourDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(4);

      protected IUnitValueFormatter FiveDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(5);

      protected IUnitValueFormatter SixDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(6);

      protected IUnitValueFormatter SevenDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(7);

      protected IUnitValueFormatter EightDecimalDigitsUnitValueFormatter => new FloatingPointUnitValueFormatter(8);

      /// <summary>
      /// Uses a FootUnitValueFormatter instead of the floating-point type, and passes 64, twice the
      /// 32 of the rough variant.
      /// </summary>
      protected IUnitValueFormatter PreciseFootInchUnitValueFormatter => new FootUnitValueFormatter(64);

      /// <summary>
      /// Identical to the precise variant except for the argument 32, and it likewise returns a
      /// fresh instance on every read.
      /// </summary>
      protected IUnitValueFormatter RoughFootInchUnitValueFormatter => new FootUnitValueFormatter(32);
   }
}
