/*
 * Turns a TemplateDefinition into an editable TemplateEditSession for one unit system and design
 * code. Parse creates the session with a localized name and filtered images. It then fills piles,
 * columns, loads, soil and units, and builds the runtime parameters last. The last step depends on
 * the earlier ones, because each parameter resolves its unit through the session's Units. Optional
 * sections are processed only when present and visible. Header, Dimensions and the parameter list
 * are dereferenced unconditionally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ModelSupport;
using App.Factories;
using OctagonalTemplates;
using MeldaZa.CoreAssets.AppManager;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine
{
    /// <summary>
    /// Builds a TemplateEditSession from a template definition, picking for each section the best
    /// match for the given unit system and design code. A required section with no match throws
    /// ScriptException rather than leaving the session half-filled.
    /// </summary>
    public sealed class TemplateParser
    {
        /// <summary>
        /// The language code selects localized text for the session name and for every parameter
        /// name. It is also stored on the session.
        /// </summary>
        public TemplateEditSession Parse(TemplateDefinition templateDefinition, UnitSystem unit, DesignCodeId designCode, string language = "en-US")
        {
            if (templateDefinition == null) throw new ArgumentNullException(nameof(templateDefinition));

            var pileCapParametric = new TemplateEditSession(templateDefinition, unit, designCode)
            {
                LanguageCode = language,
                Name = TemplateSerializer.FindMessage(templateDefinition.Header.Name, language)
            };
            pileCapParametric.Images.AddRange(TemplateFilters.Filter(templateDefinition.Header.Images, unit, designCode));
            ParsePiles(templateDefinition, pileCapParametric, unit, designCode);
            ParseColumns(templateDefinition, pileCapParametric, unit, designCode);
            ParseLoads(templateDefinition, pileCapParametric, unit, designCode);
            ParseSoil(templateDefinition, pileCapParametric, unit, designCode);
            // ParseUnits must run before the parameter step, because GetUnit reads
            // parametric.Units. If the order changed, parameters would receive unset units.
            ParseUnits(templateDefinition, pileCapParametric, unit, designCode);

            var parameters = TemplateFilters.Filter(templateDefinition.Dimensions.Parameters, unit, designCode);

            // AddRange enumerates the lazy Select immediately. A ScriptException from any
            // parameter therefore surfaces here, and the partly built session is never returned.
            pileCapParametric.Parameters.AddRange(parameters.Select(parameter => ParseParameter(pileCapParametric, parameter, unit, designCode, language)));

            return pileCapParametric;
        }

        private void ParseUnits(TemplateDefinition templateDefinition, TemplateEditSession parametric, UnitSystem unit, DesignCodeId designCode)
        {
            // Unlike the other sections, Units has no null or visibility check and is mandatory. A
            // missing match always throws.
            var templateUnits = TemplateFilters.FindBestMatch(templateDefinition.Header.Units, unit, designCode);
            if (templateUnits == null)
                throw new ScriptException(
                    Strings.StringCouldNotUnitsForUnitSystem0AndDesingCode1.FormatText(unit, designCode).Dot());

            // Each template unit is looked up inside the unit set of a matching system setting.
            // For example, SectionDimension is read from the PilesDimensions set, Force from
            // LoadsConcentratedPz and Moment from LoadsConcentratedMx.
            var unitManager = new LocalizationFacadeImpl();
            var unitSystem = unitManager.GetUnitSystemSettings(unit);
            parametric.Units.StructureDimension = SpecConverters.TryGetUnit(unitSystem.GeometryDimension.UnitSet, templateUnits.StructureDimension);
            parametric.Units.SectionDimension = SpecConverters.TryGetUnit(unitSystem.PilesDimensions.UnitSet, templateUnits.SectionDimension);
            parametric.Units.Force = SpecConverters.TryGetUnit(unitSystem.LoadsConcentratedPz.UnitSet, templateUnits.Force);
            parametric.Units.SoilStress = SpecConverters.TryGetUnit(unitSystem.SoilAllowablePressure.UnitSet, templateUnits.SoilStress);
            parametric.Units.SoilSubgradeModulus = SpecConverters.TryGetUnit(unitSystem.SoilSubgradeModulus.UnitSet, templateUnits.SoilSubgradeModulus);
            parametric.Units.Moment = SpecConverters.TryGetUnit(unitSystem.LoadsConcentratedMx.UnitSet, templateUnits.Moment);
            parametric.Units.ForceArea = SpecConverters.TryGetUnit(unitSystem.LoadsSurfaceWz.UnitSet, templateUnits.ForceArea);
            parametric.Units.YoungModulus = SpecConverters.TryGetUnit(unitSystem.ConcreteYoungsModulus.UnitSet, templateUnits.YoungModulus);
            parametric.Units.LinearStifness = SpecConverters.TryGetUnit(unitSystem.PilesSpringConstant.UnitSet, templateUnits.LinearStifness);
        }

        private void ParseSoil(TemplateDefinition templateDefinition, TemplateEditSession parametric, UnitSystem unit, DesignCodeId designCode)
        {
            // The two soil sections are independent. Each one adds a single definition converted
            // from its best match and selects it.
            if (templateDefinition.SoilAtBaseOfPiles != null && templateDefinition.SoilAtBaseOfPiles.IsVisible)
            {
                var soilSpecs = TemplateFilters.FindBestMatch(templateDefinition.SoilAtBaseOfPiles.Soils, unit, designCode);
                if (soilSpecs == null)
                    throw new ScriptException(
                        Strings.StringCouldNotFindSoilForUnitSystem0AndDesingCode1.FormatText(unit, designCode).Dot());
                parametric.SoilAtPileBaseDefinitions.Add(soilSpecs.ToDefinition());
                // First returns the definition just added when the list started empty.
                parametric.SelectedSoilAtPileBaseDefinition = parametric.SoilAtPileBaseDefinitions.First();
            }

            if (templateDefinition.Soil != null && templateDefinition.Soil.IsVisible)
            {
                var soilSpecs = TemplateFilters.FindBestMatch(templateDefinition.Soil.Soils, unit, designCode);
                if (soilSpecs == null)
                    throw new ScriptException(
                        Strings.StringCouldNotFindSoilForUnitSystem0AndDesingCode1.FormatText(unit, designCode).Dot());
                parametric.SoilDefinitions.Add(soilSpecs.ToDefinition());
                parametric.SelectedSoilDefinition = parametric.SoilDefinitions.First();
            }
        }

        private void ParseLoads(TemplateDefinition templateDefinition, TemplateEditSession parametric, UnitSystem unit, DesignCodeId designCode)
        {
            // Area and point loads are handled separately. Their loads are copied as they are,
            // without the ToDefinition conversion used for piles, columns and soil.
            if (templateDefinition.AreaLoads != null && templateDefinition.AreaLoads.IsVisible)
            {
                var areaLoadSet = TemplateFilters.FindBestMatch(templateDefinition.AreaLoads.LoadSets, unit, designCode);
                if (areaLoadSet == null)
                    throw new ScriptException(
                        Strings.StringCouldNotFindAreaLoadsForUnitSystem0AndDesingCode1.FormatText(unit, designCode).Dot());
                parametric.AreaLoads.AddRange(areaLoadSet.Loads);
            }

            if (templateDefinition.PointLoads != null && templateDefinition.PointLoads.IsVisible)
            {
                var pointLoadSet = TemplateFilters.FindBestMatch(templateDefinition.PointLoads.LoadSets, unit, designCode);
                if (pointLoadSet == null)
                    throw new ScriptException(
                        Strings.StringCouldNotFindPointLoadsForUnitSystem0AndDesingCode1.FormatText(unit, designCode).Dot());
                parametric.PointLoads.AddRange(pointLoadSet.Loads);
            }
        }

        private void ParsePiles(TemplateDefinition templateDefinition, TemplateEditSession parametric, UnitSystem unit, DesignCodeId designCode)
        {
            if (templateDefinition.Piles != null && templateDefinition.Piles.IsVisible)
            {
                var pilesSet = TemplateFilters.FindBestMatch(templateDefinition.Piles.PilesSets, unit, designCode);
                if (pilesSet == null)
                    throw new ScriptException(
                        Strings.StringCouldNotFindPilesForUnitSystem0AndDesingCode1.FormatText(unit, designCode)
                            .Dot());
                parametric.PileDefinitions.AddRange(pilesSet.Piles.Select(d => d.ToDefinition())); 
            }

            // This runs even when the piles section is hidden or missing. The selection then
            // becomes the first existing definition, or null.
            parametric.SelectedPileDefinition = parametric.PileDefinitions.FirstOrDefault();
        }

        private void ParseColumns(TemplateDefinition templateDefinition, TemplateEditSession parametric, UnitSystem unit, DesignCodeId designCode)
        {
            if (templateDefinition.Columns != null && templateDefinition.Columns.IsVisible)
            {
                var columnSet = TemplateFilters.FindBestMatch(templateDefinition.Columns.ColumnsSets, unit, designCode);
                if (columnSet == null)
                    throw new ScriptException(
                        Strings.StringCouldNotFindColumnsForUnitSystem0AndDesingCode1.FormatText(unit, designCode)
                            .Dot());
                parametric.ColumnDefinitions.AddRange(columnSet.Columns.Select(d => d.ToDefinition()));
            }

            // As with piles, the selection is reset outside the visibility check and may be null.
            parametric.SelectedColumnDefinition = parametric.ColumnDefinitions.FirstOrDefault();
        }

        private ParameterRuntime ParseParameter(TemplateEditSession parametric, TemplateParameter templateParameter, UnitSystem unit, DesignCodeId designCode, string language)
        {
            // Every parameter needs a value matching the unit system and design code, or the whole
            // parse fails.
            var parameterValue = TemplateFilters.FindBestMatch(templateParameter.Values, unit, designCode);
            if (parameterValue == null)
                throw new ScriptException(
                    Strings.StringCouldNotFindDefaultTemplateParameterValueForUnitSystem0AndDesingCode1.FormatText(
                        unit, designCode).Dot());

            var parameterName = TemplateSerializer.FindMessage(templateParameter.Name, language);

            var unitType = GetUnit(parametric.Units, parameterValue.UnitType);

            var parameter = new ParameterRuntime(templateParameter, parameterValue, parameterName, unitType);

            // Only SelectInteger parameters get options, and a missing option set throws.
            if (templateParameter.Type == ParameterType.SelectInteger)
            {
                var options = TemplateFilters.FindBestMatch(templateParameter.SelectOptions, unit, designCode);
                if (options == null)
                    throw new ScriptException(
                        Strings.StringCouldNotFindDefaultTemplateParameterValueForUnitSystem0AndDesingCode1.FormatText(
                            unit, designCode).Dot());
                parameter.SelectOptions.AddRange(
                    options.Options.Select(
                        o =>
                            new ParameterSelectOption
                            {
                                Value =
                                    double.Parse(o.Value, NumberStyles.Float,
                                        CultureInfo.InvariantCulture),
                                DisplayValue = o.DisplayValue
                            }));
            }

            return parameter;
        }

        /// <summary>
        /// Maps a parameter's unit type to the unit resolved by ParseUnits.
        /// </summary>
        private IUnit GetUnit(ResolvedUnits models, TemplateValueUnitType unitType)
        {
            switch (unitType)
            {
                    case TemplateValueUnitType.StructureDimension: return models.StructureDimension;
                    case TemplateValueUnitType.SectionDimension: return models.SectionDimension;
                    // NoUnit gives ParameterRuntime a null unit.
                    case TemplateValueUnitType.NoUnit: return null;
            }

            // Any other unit type throws, even though ResolvedUnits holds further units.
            throw new ArgumentOutOfRangeException(nameof(unitType), unitType, null);
        }
    }
}
