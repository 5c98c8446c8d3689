/*
 * Keeps one fixed collection of unit-bearing AttributeData objects for a mat model, covering
 * geometry, soil, concrete, reinforcement, piles, loads and result quantities, and groups most of
 * them into AttributeSet objects by kind of quantity. The constructor builds every attribute, then
 * every set, then adds each attribute to its set, so all three steps must have run before any
 * other member is used. LoadFrom and LoadAttributes copy settings from a ModelAttributes or a
 * UnitDefinitions source into the existing attribute objects, and afterwards tell every registered
 * set that its data changed. CopyPrecisionFrom and Equals do not name attributes one by one; they
 * walk a reflection list of every public AttributeData property. When built with subscription on,
 * a property change on any attribute is re-raised as a change of this object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using App.Units;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Every AttributeData and AttributeSet property is assigned only inside the constructor's
    /// helper methods, since their setters are private; later loads change the contents of those
    /// same objects through LoadFrom, so any reference taken from this instance keeps pointing at
    /// the live attribute.
    /// </summary>
    [MatsUndoManager]
    public sealed class MatsModelAttributes : MementoUndoableEx
    {
        /// <summary>
        /// Chains to the main constructor with subscription on, so a default instance forwards the
        /// change notifications of all its attributes.
        /// </summary>
        public MatsModelAttributes() : this(true)
        {
        }
        /// <summary>
        /// Holds every set made by MyCreateNewAttributeSet, in creation order, and is what
        /// MySignalAttributesDataChanged walks. It is initialised at declaration, so it already
        /// exists when the constructor body starts creating sets.
        /// </summary>
        private readonly List<AttributeSet> attributeSets = new List<AttributeSet>();
        /// <summary>
        /// Backing field for IsConcreteUnitWeightSupported; written only through its private
        /// setter, which only LoadAttributes calls.
        /// </summary>
        private bool isConcreteUnitWeightSupported;
        /// <summary>
        /// Backing field for IsConcreteDensitySupported; like the unit-weight flag, it changes only
        /// in LoadAttributes.
        /// </summary>
        private bool isConcreteDensitySupported;
        /// <summary>
        /// The three steps must run in this order: binding reads both the attribute properties and
        /// the set properties, so moving it earlier would call AddAttributes on null sets or pass
        /// null attributes. The flag decides, for every attribute at once, whether its
        /// PropertyChanged is forwarded.
        /// </summary>
        public MatsModelAttributes(bool subscribeEvents)
        {
            MyCreateAttributes(subscribeEvents);
            MyCreateAttributeSets();
            MyBindAttributesToAttributeSets();
        }
        /// <summary>
        /// Each set property is assigned once in MyCreateAttributeSets and filled in
        /// MyBindAttributesToAttributeSets; the set names say which kind of quantity its attributes
        /// share.
        /// </summary>
        public AttributeSet DirectionAttributeSet { get; private set; }
        public AttributeSet DisplacementRotationAttributeSet { get; private set; }
        public AttributeSet DisplacementTranslationAttributeSet { get; private set; }
        public AttributeSet ForceAttributeSet { get; private set; }
        public AttributeSet ForcePerUnitLengthAttributeSet { get; private set; }
        public AttributeSet LinearSpringStiffnessAttributeSet { get; private set; }
        public AttributeSet ForcePerUnitAreaAttributeSet { get; private set; }
        public AttributeSet SoilStressAttributeSet { get; private set; }
        public AttributeSet SoilModulusAttributeSet { get; private set; }
        public AttributeSet MaterialDensityAndUnitWeightAttributeSet { get; private set; }
        public AttributeSet MaterialModulusAttributeSet { get; private set; }
        public AttributeSet MaterialStrengthAttributeSet { get; private set; }
        public AttributeSet MaterialStrainAttributeSet { get; private set; }
        public AttributeSet MaterialStressAttributeSet { get; private set; }
        public AttributeSet MomentAttributeSet { get; private set; }
        public AttributeSet MomentPerUnitLengthAttributeSet { get; private set; }
        public AttributeSet ReinforcementAreaAttributeSet { get; private set; }
        public AttributeSet ReinforcementAreaPerUnitLengthAttributeSet { get; private set; }
        public AttributeSet SectionDimensionAttributeSet { get; private set; }
        public AttributeSet StructureDimensionAttributeSet { get; private set; }
        /// <summary>
        /// Set only from UnitDefinitions in LoadAttributes; LoadFrom(ModelAttributes) leaves it
        /// unchanged.
        /// </summary>
        public bool IsConcreteUnitWeightSupported
        {
            get => isConcreteUnitWeightSupported;
            private set
            {
                // Changing and changed events are raised only on a real change, so reloading the
                // same flag value raises nothing. This check reads the property getter, which
                // returns the same field.
                if (IsConcreteUnitWeightSupported != value)
                {
                    RaisePropertyChanging("IsConcreteUnitWeightSupported");
                    isConcreteUnitWeightSupported = value;
                    RaisePropertyChanged("IsConcreteUnitWeightSupported");
                }
            }
        }
        /// <summary>
        /// Like IsConcreteUnitWeightSupported, it is set only by LoadAttributes and never by
        /// LoadFrom.
        /// </summary>
        public bool IsConcreteDensitySupported
        {
            get => isConcreteDensitySupported;
            private set
            {
                // Compares the field directly; events fire only when the value actually flips, for
                // example from false to true.
                if (isConcreteDensitySupported != value)
                {
                    RaisePropertyChanging("IsConcreteDensitySupported");
                    isConcreteDensitySupported = value;
                    RaisePropertyChanged("IsConcreteDensitySupported");
                }
            }
        }
        /// <summary>
        /// Built once per type by reflection: every public instance property whose declared type is
        /// exactly AttributeData, so the AttributeSet properties and the two bool flags are left
        /// out. CopyPrecisionFrom and Equals use this list, so a new AttributeData property is
        /// picked up by them automatically, while the create and load methods below list each
        /// property by hand and must be extended for it.
        /// </summary>
        private static readonly List<PropertyInfo> AttributeDataProperties = typeof(MatsModelAttributes).GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(item => item.PropertyType == typeof(AttributeData)).ToList();
        public AttributeData GeometryAngle { get; private set; }
        public AttributeData GeometryDimension { get; private set; }
        public AttributeData SlabThickness { get; private set; }
        public AttributeData SlabOffset { get; private set; }
        public AttributeData SoilSubgradeModulus { get; private set; }
        public AttributeData SoilAllowablePressure { get; private set; }
        public AttributeData ConcreteCompressiveStrength { get; private set; }
        public AttributeData ConcreteDensityAndUnitWeight { get; private set; }
        public AttributeData ConcreteYoungsModulus { get; private set; }
        public AttributeData ConcretePoissonRatio { get; private set; }
        public AttributeData DesignParametersTopLayerX { get; private set; }
        public AttributeData DesignParametersTopLayerY { get; private set; }
        public AttributeData DesignParametersBottomLayerX { get; private set; }
        public AttributeData DesignParametersBottomLayerY { get; private set; }
        public AttributeData DesignParametersReinforcementAngle { get; private set; }
        public AttributeData DesignParametersReinforcementRatio { get; private set; }
        public AttributeData LoadsSurfaceWz { get; private set; }
        public AttributeData LoadsLineWz { get; private set; }
        public AttributeData LoadsConcentratedPz { get; private set; }
        public AttributeData LoadsConcentratedMx { get; private set; }
        public AttributeData LoadsConcentratedMy { get; private set; }
        public AttributeData ReinforcementYieldStrength { get; private set; }
        public AttributeData ReinforcementYoungModulus { get; private set; }
        public AttributeData NodalSpringsSpringConstant { get; private set; }
        public AttributeData ColumnXDim { get; private set; }
        public AttributeData ColumnYDim { get; private set; }
        public AttributeData PilesDimensions { get; private set; }
        public AttributeData PilesEmbedment { get; private set; }
        public AttributeData PilesSpringConstant { get; private set; }
        public AttributeData PilesLength { get; private set; }
        public AttributeData PilesYoungModulus { get; private set; }
        public AttributeData DisplacementTranslation { get; private set; }
        public AttributeData DisplacementRotation { get; private set; }
        public AttributeData StrainNormalStrain { get; private set; }
        public AttributeData StrainShearStrain { get; private set; }
        public AttributeData ReactionForce { get; private set; }
        public AttributeData ReactionMoment { get; private set; }
        public AttributeData InternalForceForce { get; private set; }
        public AttributeData InternalForceMoment { get; private set; }
        public AttributeData InternalForceIntensityForcePerLength { get; private set; }
        public AttributeData InternalForceIntensityMomentPerLength { get; private set; }
        public AttributeData StressNormalStress { get; private set; }
        public AttributeData StressShearStrain { get; private set; }
        public AttributeData ReinforcementArea { get; private set; }
        public AttributeData ReinforcementAreaPerLength { get; private set; }
        public AttributeData LoadCaseCoefficient { get; private set; }
        /// <summary>
        /// Throws ArgumentNullException on a null source. Otherwise each attribute loads from the
        /// source member of the matching name, and the two concrete support flags are not touched.
        /// </summary>
        public void LoadFrom(ModelAttributes modelAttributes)
        {
            if (modelAttributes == null)
            {
                throw new ArgumentNullException("modelAttributes");
            }
            GeometryAngle.LoadFrom(modelAttributes.GeometryAngle);
            GeometryDimension.LoadFrom(modelAttributes.GeometryDimension);
            SlabThickness.LoadFrom(modelAttributes.SlabThickness);
            SlabOffset.LoadFrom(modelAttributes.SlabOffset);
            SoilSubgradeModulus.LoadFrom(modelAttributes.SoilSubgradeModulus);
            SoilAllowablePressure.LoadFrom(modelAttributes.SoilAllowablePressure);
            ReinforcementYieldStrength.LoadFrom(modelAttributes.ReinforcementYieldStrength);
            // The source member here is spelled ReinforcementYoungsModulus while the target
            // property is ReinforcementYoungModulus; the pairing is written by hand.
            ReinforcementYoungModulus.LoadFrom(modelAttributes.ReinforcementYoungsModulus);
            NodalSpringsSpringConstant.LoadFrom(modelAttributes.NodalSpringsSpringConstant);
            ColumnXDim.LoadFrom(modelAttributes.ColumnXDim);
            ColumnYDim.LoadFrom(modelAttributes.ColumnYDim);
            // These helpers are overloads; the ModelAttributes versions are chosen because of the
            // argument's static type.
            MyLoadConcreteAttributes(modelAttributes);
            MyLoadDesignParametersAttributes(modelAttributes);
            MyLoadPilesAttributes(modelAttributes);
            MyLoadOtherAttributes(modelAttributes);
            MyLoadLoadsAttributes(modelAttributes);
            // Signalling comes after every attribute has loaded, so each set is told once about
            // the complete new state rather than after each single load.
            MySignalAttributesDataChanged();
        }
        /// <summary>
        /// Does the same loads as LoadFrom, but from a UnitDefinitions source, and first sets the
        /// two concrete support flags, so their own change events are raised before any attribute
        /// changes. A null argument throws ArgumentNullException.
        /// </summary>
        public void LoadAttributes(UnitDefinitions definitionsAttributesContainer)
        {
            if (definitionsAttributesContainer == null)
            {
                throw new ArgumentNullException("definitionsAttributesContainer");
            }
            IsConcreteUnitWeightSupported = definitionsAttributesContainer.IsConcreteUnitWeightSupported;
            IsConcreteDensitySupported = definitionsAttributesContainer.IsConcreteDensitySupported;
            GeometryAngle.LoadFrom(definitionsAttributesContainer.GeometryAngle);
            GeometryDimension.LoadFrom(definitionsAttributesContainer.GeometryDimension);
            SlabThickness.LoadFrom(definitionsAttributesContainer.SlabThickness);
            SlabOffset.LoadFrom(definitionsAttributesContainer.SlabOffset);
            SoilSubgradeModulus.LoadFrom(definitionsAttributesContainer.SoilSubgradeModulus);
            SoilAllowablePressure.LoadFrom(definitionsAttributesContainer.SoilAllowablePressure);
            ReinforcementYieldStrength.LoadFrom(definitionsAttributesContainer.ReinforcementYieldStrength);
            ReinforcementYoungModulus.LoadFrom(definitionsAttributesContainer.ReinforcementYoungsModulus);
            NodalSpringsSpringConstant.LoadFrom(definitionsAttributesContainer.NodalSpringsSpringConstant);
            ColumnXDim.LoadFrom(definitionsAttributesContainer.ColumnXDim);
            ColumnYDim.LoadFrom(definitionsAttributesContainer.ColumnYDim);
            // The argument's static type is UnitDefinitions, so the UnitDefinitions overloads
            // further down run, not the ModelAttributes ones.
            MyLoadConcreteAttributes(definitionsAttributesContainer);
            MyLoadDesignParametersAttributes(definitionsAttributesContainer);
            MyLoadPilesAttributes(definitionsAttributesContainer);
            MyLoadOtherAttributes(definitionsAttributesContainer);
            MyLoadLoadsAttributes(definitionsAttributesContainer);
            // Like LoadFrom, this notifies every registered set once, after all loads are done.
            MySignalAttributesDataChanged();
        }
        /// <summary>
        /// Copies only Precision, attribute by attribute across all reflected AttributeData
        /// properties; units and other data are not touched. The source must not be null, because
        /// reflection GetValue on a null target for an instance property throws. For example, if
        /// the source's SlabThickness has precision 3 and this one has 2, this one's becomes 3.
        /// </summary>
        public void CopyPrecisionFrom(MatsModelAttributes modelAttributes)
        {
            foreach (var propertyInfo in AttributeDataProperties)
            {
                var thisAttributeData = (AttributeData)propertyInfo.GetValue(this, null);
                var modelAttributesAttributeData = (AttributeData)propertyInfo.GetValue(modelAttributes, null);
                thisAttributeData.Precision = modelAttributesAttributeData.Precision;
            }
        }
        /// <summary>
        /// An overload with a different parameter list, so it does not override
        /// object.Equals(object) and does not change == or hashing. It returns false on the first
        /// attribute that differs and true only when every reflected attribute passes all checks.
        /// </summary>
        public bool Equals(MatsModelAttributes modelAttributes, bool includePrecision = false)
        {
            if (modelAttributes == null)
            {
                return false;
            }
            foreach (var propertyInfo in AttributeDataProperties)
            {
                var thisAttributeData = (AttributeData)propertyInfo.GetValue(this, null);
                var modelAttributesAttributeData = (AttributeData)propertyInfo.GetValue(modelAttributes, null);
                // Empty state is compared first; an attribute that is empty on one side and not on
                // the other makes the whole comparison false without looking at units.
                if (thisAttributeData.IsEmpty != modelAttributesAttributeData.IsEmpty)
                {
                    return false;
                }
                // A null selected unit is allowed. When both sides are null, this attribute counts
                // as equal and neither the symbol nor the precision is compared.
                bool thisAttributeDataSelectedUnitIsNull = thisAttributeData.SelectedUnit == null;
                bool modelAttributesAttributeDataSelectedUnitIsNull = modelAttributesAttributeData.SelectedUnit == null;
                if (thisAttributeDataSelectedUnitIsNull != modelAttributesAttributeDataSelectedUnitIsNull)
                {
                    return false;
                }
                // Here both units are non-null. They are compared only by their UnitSymbol values,
                // so two different unit objects with the same symbol count as the same unit.
                if (!thisAttributeDataSelectedUnitIsNull)
                {
                    // ReSharper disable once InvertIf
                    if (thisAttributeData.SelectedUnit.UnitSymbol != modelAttributesAttributeData.SelectedUnit.UnitSymbol)
                    {
                        return false;
                    }
                    // Precision is checked only on request. Example: both sides use the same
                    // symbol with precisions 2 and 3; with the default includePrecision false the
                    // attribute passes, with true the method returns false.
                    if (includePrecision && thisAttributeData.Precision != modelAttributesAttributeData.Precision)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Loads the concrete attributes from a ModelAttributes source. This group and its
        /// UnitDefinitions twin below must stay in step with MyCreateConcreteAttributes.
        /// </summary>
        private void MyLoadConcreteAttributes(ModelAttributes modelAttributes)
        {
            ConcreteCompressiveStrength.LoadFrom(modelAttributes.ConcreteCompressiveStrength);
            ConcreteDensityAndUnitWeight.LoadFrom(modelAttributes.ConcreteDensityAndUnitWeight);
            ConcreteYoungsModulus.LoadFrom(modelAttributes.ConcreteYoungsModulus);
            ConcretePoissonRatio.LoadFrom(modelAttributes.ConcretePoissonRatio);
        }
        /// <summary>
        /// Loads the design parameter attributes, from the two layer directions through the
        /// reinforcement angle and ratio.
        /// </summary>
        private void MyLoadDesignParametersAttributes(ModelAttributes modelAttributes)
        {
            DesignParametersTopLayerX.LoadFrom(modelAttributes.DesignParametersTopLayerX);
            DesignParametersTopLayerY.LoadFrom(modelAttributes.DesignParametersTopLayerY);
            DesignParametersBottomLayerX.LoadFrom(modelAttributes.DesignParametersBottomLayerX);
            DesignParametersBottomLayerY.LoadFrom(modelAttributes.DesignParametersBottomLayerY);
            DesignParametersReinforcementAngle.LoadFrom(modelAttributes.DesignParametersReinforcementAngle);
            DesignParametersReinforcementRatio.LoadFrom(modelAttributes.DesignParametersReinforcementRatio);
        }
        /// <summary>
        /// Loads the pile attributes. PilesLength and the other pile members sit in different sets,
        /// but all load together here.
        /// </summary>
        private void MyLoadPilesAttributes(ModelAttributes modelAttributes)
        {
            PilesDimensions.LoadFrom(modelAttributes.PilesDimensions);
            PilesEmbedment.LoadFrom(modelAttributes.PilesEmbedment);
            PilesSpringConstant.LoadFrom(modelAttributes.PilesSpringConstant);
            PilesLength.LoadFrom(modelAttributes.PilesLength);
            PilesYoungModulus.LoadFrom(modelAttributes.PilesYoungModulus);
        }
        /// <summary>
        /// Loads the displacement, strain, reaction, internal force, stress and reinforcement area
        /// attributes, mostly result quantities grouped under one helper.
        /// </summary>
        private void MyLoadOtherAttributes(ModelAttributes modelAttributes)
        {
            DisplacementTranslation.LoadFrom(modelAttributes.DisplacementTranslation);
            DisplacementRotation.LoadFrom(modelAttributes.DisplacementRotation);
            StrainNormalStrain.LoadFrom(modelAttributes.StrainNormalStrain);
            StrainShearStrain.LoadFrom(modelAttributes.StrainShearStrain);
            ReactionForce.LoadFrom(modelAttributes.ReactionForce);
            ReactionMoment.LoadFrom(modelAttributes.ReactionMoment);
            InternalForceForce.LoadFrom(modelAttributes.InternalForceForce);
            InternalForceMoment.LoadFrom(modelAttributes.InternalForceMoment);
            InternalForceIntensityForcePerLength.LoadFrom(modelAttributes.InternalForceIntensityForcePerLength);
            InternalForceIntensityMomentPerLength.LoadFrom(modelAttributes.InternalForceIntensityMomentPerLength);
            StressNormalStress.LoadFrom(modelAttributes.StressNormalStress);
            StressShearStrain.LoadFrom(modelAttributes.StressShearStrain);
            ReinforcementArea.LoadFrom(modelAttributes.ReinforcementArea);
            ReinforcementAreaPerLength.LoadFrom(modelAttributes.ReinforcementAreaPerLength);
        }
        /// <summary>
        /// Loads the load attributes, plus LoadCaseCoefficient, which is in no attribute set.
        /// </summary>
        private void MyLoadLoadsAttributes(ModelAttributes modelAttributes)
        {
            LoadsSurfaceWz.LoadFrom(modelAttributes.LoadsSurfaceWz);
            LoadsLineWz.LoadFrom(modelAttributes.LoadsLineWz);
            LoadsConcentratedPz.LoadFrom(modelAttributes.LoadsConcentratedPz);
            LoadsConcentratedMx.LoadFrom(modelAttributes.LoadsConcentratedMx);
            LoadsConcentratedMy.LoadFrom(modelAttributes.LoadsConcentratedMy);
            LoadCaseCoefficient.LoadFrom(modelAttributes.LoadCaseCoefficient);
        }
        /// <summary>
        /// Mirrors the ModelAttributes overload for a UnitDefinitions source; both overload
        /// families read the same member names, so a new attribute must be added to both.
        /// </summary>
        private void MyLoadConcreteAttributes(UnitDefinitions definitionsAttributesContainer)
        {
            ConcreteCompressiveStrength.LoadFrom(definitionsAttributesContainer.ConcreteCompressiveStrength);
            ConcreteDensityAndUnitWeight.LoadFrom(definitionsAttributesContainer.ConcreteDensityAndUnitWeight);
            ConcreteYoungsModulus.LoadFrom(definitionsAttributesContainer.ConcreteYoungsModulus);
            ConcretePoissonRatio.LoadFrom(definitionsAttributesContainer.ConcretePoissonRatio);
        }
        /// <summary>
        /// UnitDefinitions twin of the design parameter loader; keep its member list the same as
        /// the ModelAttributes version.
        /// </summary>
        private void MyLoadDesignParametersAttributes(UnitDefinitions definitionsAttributesContainer)
        {
            DesignParametersTopLayerX.LoadFrom(definitionsAttributesContainer.DesignParametersTopLayerX);
            DesignParametersTopLayerY.LoadFrom(definitionsAttributesContainer.DesignParametersTopLayerY);
            DesignParametersBottomLayerX.LoadFrom(definitionsAttributesContainer.DesignParametersBottomLayerX);
            DesignParametersBottomLayerY.LoadFrom(definitionsAttributesContainer.DesignParametersBottomLayerY);
            DesignParametersReinforcementAngle.LoadFrom(definitionsAttributesContainer.DesignParametersReinforcementAngle);
            DesignParametersReinforcementRatio.LoadFrom(definitionsAttributesContainer.DesignParametersReinforcementRatio);
        }
        /// <summary>
        /// UnitDefinitions twin of the pile loader.
        /// </summary>
        private void MyLoadPilesAttributes(UnitDefinitions definitionsAttributesContainer)
        {
            PilesDimensions.LoadFrom(definitionsAttributesContainer.PilesDimensions);
            PilesEmbedment.LoadFrom(definitionsAttributesContainer.PilesEmbedment);
            PilesSpringConstant.LoadFrom(definitionsAttributesContainer.PilesSpringConstant);
            PilesLength.LoadFrom(definitionsAttributesContainer.PilesLength);
            PilesYoungModulus.LoadFrom(definitionsAttributesContainer.PilesYoungModulus);
        }
        /// <summary>
        /// UnitDefinitions twin of the result attribute loader; the member list matches the
        /// ModelAttributes version one for one.
        /// </summary>
        private void MyLoadOtherAttributes(UnitDefinitions definitionsAttributesContainer)
        {
            DisplacementTranslation.LoadFrom(definitionsAttributesContainer.DisplacementTranslation);
            DisplacementRotation.LoadFrom(definitionsAttributesContainer.DisplacementRotation);
            StrainNormalStrain.LoadFrom(definitionsAttributesContainer.StrainNormalStrain);
            StrainShearStrain.LoadFrom(definitionsAttributesContainer.StrainShearStrain);
            ReactionForce.LoadFrom(definitionsAttributesContainer.ReactionForce);
            ReactionMoment.LoadFrom(definitionsAttributesContainer.ReactionMoment);
            InternalForceForce.LoadFrom(definitionsAttributesContainer.InternalForceForce);
            InternalForceMoment.LoadFrom(definitionsAttributesContainer.InternalForceMoment);
            InternalForceIntensityForcePerLength.LoadFrom(definitionsAttributesContainer.InternalForceIntensityForcePerLength);
            InternalForceIntensityMomentPerLength.LoadFrom(definitionsAttributesContainer.InternalForceIntensityMomentPerLength);
            StressNormalStress.LoadFrom(definitionsAttributesContainer.StressNormalStress);
            StressShearStrain.LoadFrom(definitionsAttributesContainer.StressShearStrain);
            ReinforcementArea.LoadFrom(definitionsAttributesContainer.ReinforcementArea);
            ReinforcementAreaPerLength.LoadFrom(definitionsAttributesContainer.ReinforcementAreaPerLength);
        }
        /// <summary>
        /// UnitDefinitions twin of the loads loader, ending with LoadCaseCoefficient as well.
        /// </summary>
        private void MyLoadLoadsAttributes(UnitDefinitions definitionsAttributesContainer)
        {
            LoadsSurfaceWz.LoadFrom(definitionsAttributesContainer.LoadsSurfaceWz);
            LoadsLineWz.LoadFrom(definitionsAttributesContainer.LoadsLineWz);
            LoadsConcentratedPz.LoadFrom(definitionsAttributesContainer.LoadsConcentratedPz);
            LoadsConcentratedMx.LoadFrom(definitionsAttributesContainer.LoadsConcentratedMx);
            LoadsConcentratedMy.LoadFrom(definitionsAttributesContainer.LoadsConcentratedMy);
            LoadCaseCoefficient.LoadFrom(definitionsAttributesContainer.LoadCaseCoefficient);
        }
        /// <summary>
        /// Each call also registers the new set in attributeSets, so this order is the order in
        /// which sets are later signalled. Only the two displacement sets are given an explicit
        /// maximum precision.
        /// </summary>
        private void MyCreateAttributeSets()
        {
            DirectionAttributeSet = MyCreateNewAttributeSet();
            // MyCreateNewAttributeSet(8): since 8 > 0, MaxPrecision is set to 8. The other calls
            // pass the default -1, which fails that test and leaves MaxPrecision at whatever
            // AttributeSet starts with.
            DisplacementRotationAttributeSet = MyCreateNewAttributeSet(8);
            DisplacementTranslationAttributeSet = MyCreateNewAttributeSet(8);
            ForceAttributeSet = MyCreateNewAttributeSet();
            ForcePerUnitLengthAttributeSet = MyCreateNewAttributeSet();
            LinearSpringStiffnessAttributeSet = MyCreateNewAttributeSet();
            ForcePerUnitAreaAttributeSet = MyCreateNewAttributeSet();
            SoilStressAttributeSet = MyCreateNewAttributeSet();
            SoilModulusAttributeSet = MyCreateNewAttributeSet();
            MaterialDensityAndUnitWeightAttributeSet = MyCreateNewAttributeSet();
            MaterialModulusAttributeSet = MyCreateNewAttributeSet();
            MaterialStrengthAttributeSet = MyCreateNewAttributeSet();
            MaterialStrainAttributeSet = MyCreateNewAttributeSet();
            MaterialStressAttributeSet = MyCreateNewAttributeSet();
            MomentAttributeSet = MyCreateNewAttributeSet();
            MomentPerUnitLengthAttributeSet = MyCreateNewAttributeSet();
            ReinforcementAreaAttributeSet = MyCreateNewAttributeSet();
            ReinforcementAreaPerUnitLengthAttributeSet = MyCreateNewAttributeSet();
            SectionDimensionAttributeSet = MyCreateNewAttributeSet();
            StructureDimensionAttributeSet = MyCreateNewAttributeSet();
        }
        /// <summary>
        /// Creates every AttributeData property once. The order here has no effect on binding,
        /// since all attributes exist before MyBindAttributesToAttributeSets runs.
        /// </summary>
        private void MyCreateAttributes(bool subscribeEvents)
        {
            // Every attribute receives the same subscription flag, so one instance either forwards
            // changes from all its attributes or from none.
            GeometryAngle = MyCreateAttribute(subscribeEvents);
            GeometryDimension = MyCreateAttribute(subscribeEvents);
            SlabThickness = MyCreateAttribute(subscribeEvents);
            SlabOffset = MyCreateAttribute(subscribeEvents);
            SoilSubgradeModulus = MyCreateAttribute(subscribeEvents);
            SoilAllowablePressure = MyCreateAttribute(subscribeEvents);
            MyCreateConcreteAttributes(subscribeEvents);
            MyCreateDesignParametersAttributes(subscribeEvents);
            ReinforcementYieldStrength = MyCreateAttribute(subscribeEvents);
            ReinforcementYoungModulus = MyCreateAttribute(subscribeEvents);
            NodalSpringsSpringConstant = MyCreateAttribute(subscribeEvents);
            ColumnXDim = MyCreateAttribute(subscribeEvents);
            ColumnYDim = MyCreateAttribute(subscribeEvents);
            MyCreatePilesAttributes(subscribeEvents);
            MyCreateOtherAttributes(subscribeEvents);
            MyCreateLoadsAttributes(subscribeEvents);
        }
        /// <summary>
        /// Creates the concrete attributes; ConcreteDensityAndUnitWeight is the one later bound to
        /// the density and unit weight set.
        /// </summary>
        private void MyCreateConcreteAttributes(bool subscribeEvents)
        {
            ConcreteCompressiveStrength = MyCreateAttribute(subscribeEvents);
            ConcreteDensityAndUnitWeight = MyCreateAttribute(subscribeEvents);
            ConcreteYoungsModulus = MyCreateAttribute(subscribeEvents);
            ConcretePoissonRatio = MyCreateAttribute(subscribeEvents);
        }
        /// <summary>
        /// Creates the design parameter attributes. The four layer attributes later go into the
        /// section dimension set, and the angle goes into the direction set.
        /// </summary>
        private void MyCreateDesignParametersAttributes(bool subscribeEvents)
        {
            DesignParametersTopLayerX = MyCreateAttribute(subscribeEvents);
            DesignParametersTopLayerY = MyCreateAttribute(subscribeEvents);
            DesignParametersBottomLayerX = MyCreateAttribute(subscribeEvents);
            DesignParametersBottomLayerY = MyCreateAttribute(subscribeEvents);
            DesignParametersReinforcementAngle = MyCreateAttribute(subscribeEvents);
            DesignParametersReinforcementRatio = MyCreateAttribute(subscribeEvents);
        }
        /// <summary>
        /// Creates the pile attributes, which are later spread over the structure dimension,
        /// section dimension, spring stiffness and modulus sets.
        /// </summary>
        private void MyCreatePilesAttributes(bool subscribeEvents)
        {
            PilesDimensions = MyCreateAttribute(subscribeEvents);
            PilesEmbedment = MyCreateAttribute(subscribeEvents);
            PilesSpringConstant = MyCreateAttribute(subscribeEvents);
            PilesLength = MyCreateAttribute(subscribeEvents);
            PilesYoungModulus = MyCreateAttribute(subscribeEvents);
        }
        /// <summary>
        /// Creates the result-side attributes. Each one is later bound to a set except none is left
        /// out here; every attribute in this group gets a set.
        /// </summary>
        private void MyCreateOtherAttributes(bool subscribeEvents)
        {
            DisplacementTranslation = MyCreateAttribute(subscribeEvents);
            DisplacementRotation = MyCreateAttribute(subscribeEvents);
            StrainNormalStrain = MyCreateAttribute(subscribeEvents);
            StrainShearStrain = MyCreateAttribute(subscribeEvents);
            ReactionForce = MyCreateAttribute(subscribeEvents);
            ReactionMoment = MyCreateAttribute(subscribeEvents);
            InternalForceForce = MyCreateAttribute(subscribeEvents);
            InternalForceMoment = MyCreateAttribute(subscribeEvents);
            InternalForceIntensityForcePerLength = MyCreateAttribute(subscribeEvents);
            InternalForceIntensityMomentPerLength = MyCreateAttribute(subscribeEvents);
            StressNormalStress = MyCreateAttribute(subscribeEvents);
            StressShearStrain = MyCreateAttribute(subscribeEvents);
            ReinforcementArea = MyCreateAttribute(subscribeEvents);
            ReinforcementAreaPerLength = MyCreateAttribute(subscribeEvents);
        }
        /// <summary>
        /// Creates the load attributes. LoadCaseCoefficient is created here but is not added to any
        /// set.
        /// </summary>
        private void MyCreateLoadsAttributes(bool subscribeEvents)
        {
            LoadsSurfaceWz = MyCreateAttribute(subscribeEvents);
            LoadsLineWz = MyCreateAttribute(subscribeEvents);
            LoadsConcentratedPz = MyCreateAttribute(subscribeEvents);
            LoadsConcentratedMx = MyCreateAttribute(subscribeEvents);
            LoadsConcentratedMy = MyCreateAttribute(subscribeEvents);
            LoadCaseCoefficient = MyCreateAttribute(subscribeEvents);
        }
        /// <summary>
        /// Each bound attribute goes into exactly one set. GeometryAngle, ConcretePoissonRatio,
        /// DesignParametersReinforcementRatio and LoadCaseCoefficient are in no set, so set-level
        /// handling such as MaxPrecision or SignalAttributeDataChange does not reach them through a
        /// set.
        /// </summary>
        private void MyBindAttributesToAttributeSets()
        {
            StructureDimensionAttributeSet.AddAttributes(GeometryDimension, PilesLength);
            SectionDimensionAttributeSet.AddAttributes(SlabThickness, SlabOffset, DesignParametersTopLayerX, DesignParametersTopLayerY, DesignParametersBottomLayerX, DesignParametersBottomLayerY, ColumnXDim, ColumnYDim, PilesDimensions, PilesEmbedment);
            SoilModulusAttributeSet.AddAttributes(SoilSubgradeModulus);
            SoilStressAttributeSet.AddAttributes(SoilAllowablePressure);
            MaterialStressAttributeSet.AddAttributes(StressNormalStress, StressShearStrain);
            MaterialDensityAndUnitWeightAttributeSet.AddAttributes(ConcreteDensityAndUnitWeight);
            // One modulus set serves concrete, reinforcement and pile Young's modulus alike.
            MaterialModulusAttributeSet.AddAttributes(ConcreteYoungsModulus, ReinforcementYoungModulus, PilesYoungModulus);
            DirectionAttributeSet.AddAttributes(DesignParametersReinforcementAngle);
            ForcePerUnitAreaAttributeSet.AddAttributes(LoadsSurfaceWz);
            ForcePerUnitLengthAttributeSet.AddAttributes(LoadsLineWz, InternalForceIntensityForcePerLength);
            ForceAttributeSet.AddAttributes(LoadsConcentratedPz, ReactionForce, InternalForceForce);
            MomentAttributeSet.AddAttributes(LoadsConcentratedMx, LoadsConcentratedMy, ReactionMoment, InternalForceMoment);
            LinearSpringStiffnessAttributeSet.AddAttributes(NodalSpringsSpringConstant, PilesSpringConstant);
            DisplacementTranslationAttributeSet.AddAttributes(DisplacementTranslation);
            DisplacementRotationAttributeSet.AddAttributes(DisplacementRotation);
            MaterialStrainAttributeSet.AddAttributes(StrainNormalStrain, StrainShearStrain);
            MomentPerUnitLengthAttributeSet.AddAttributes(InternalForceIntensityMomentPerLength);
            ReinforcementAreaAttributeSet.AddAttributes(ReinforcementArea);
            ReinforcementAreaPerUnitLengthAttributeSet.AddAttributes(ReinforcementAreaPerLength);
            MaterialStrengthAttributeSet.AddAttributes(ReinforcementYieldStrength, ConcreteCompressiveStrength);
        }
        /// <summary>
        /// A maxPrecision of zero or less, including the default -1, leaves the set's MaxPrecision
        /// as AttributeSet sets it. The set is registered before it is returned, so every set made
        /// here takes part in MySignalAttributesDataChanged.
        /// </summary>
        private AttributeSet MyCreateNewAttributeSet(int maxPrecision = -1)
        {
            AttributeSet result = new AttributeSet();
            if (maxPrecision > 0)
            {
                result.MaxPrecision = maxPrecision;
            }
            attributeSets.Add(result);
            return result;
        }
        /// <summary>
        /// Notifies the registered sets in creation order, once each. Attributes in no set get no
        /// notice from this loop.
        /// </summary>
        private void MySignalAttributesDataChanged()
        {
            foreach (AttributeSet attributeSet in attributeSets)
            {
                attributeSet.SignalAttributeDataChange();
            }
        }
        /// <summary>
        /// When subscribe is false the attribute is created with no handler, so its changes are not
        /// re-raised by this object.
        /// </summary>
        private AttributeData MyCreateAttribute(bool subscribe)
        {
            AttributeData result = new AttributeData();
            if (subscribe)
            {
                result.PropertyChanged += AttributeData_PropertyChanged;
            }
            return result;
        }
        /// <summary>
        /// Re-raises the attribute's own property name unchanged, so a listener on this object
        /// learns which kind of property changed but not which attribute it changed on.
        /// </summary>
        private void AttributeData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }
    }
}
