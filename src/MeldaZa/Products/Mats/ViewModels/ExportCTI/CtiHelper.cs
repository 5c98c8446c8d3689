/*
 * Picks range limits and unit symbols for the CTI export material strengths (Fc, Fy) and clear
 * cover from the model's unit system. For each setting it offers a Validate method that checks a
 * value against those limits and a MakeValid method that passes the value to the validator's
 * MakeValid. Limits are read from the Data constants once, when the helper is constructed. Fc and
 * Fy are reported in the pressure unit, and clear cover in the displacement unit.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.CoreAssets.Units.Validation;

namespace MeldaZa.Products.Mats.ViewModels.ExportCTI
{
    /// <summary>
    /// Validates the material and clear cover values of the CTI export settings.
    /// </summary>
    internal sealed class CtiHelper : NotifyPropertyChangedObjectBase
    {
        #region Fields

        /// <summary>
        /// One validator per setting, all readonly, so the ranges stay fixed for the lifetime of
        /// the helper.
        /// </summary>
        private readonly GenericRangeValidator fcValidator;
        private readonly GenericRangeValidator fyValidator;
        private readonly GenericRangeValidator clearCoverValidator;

        #endregion

        /// <summary>
        /// Creates an instance of the <see cref="CtiHelper"/> class.
        /// </summary>
        public CtiHelper(UnitSystem unitSystem)
        {
            // Data's property initializer runs before this constructor body, so its constants are
            // available here. The ranges are copied into validators once, so assigning a new Data
            // later does not change the limits in use. Only SIMetric selects the metric limits;
            // any other unit system falls through to the English ones.
            fcValidator = unitSystem == UnitSystem.SIMetric
                ? new GenericRangeValidator(Data.MetricMinMaterialFc, Data.MetricMaxMaterialFc)
                : new GenericRangeValidator(Data.EnglishMinMaterialFc, Data.EnglishMaxMaterialFc);
            fyValidator = unitSystem == UnitSystem.SIMetric
                ? new GenericRangeValidator(Data.MetricMinMaterialFy, Data.MetricMaxMaterialFy)
                : new GenericRangeValidator(Data.EnglishMinMaterialFy, Data.EnglishMaxMaterialFy);
            clearCoverValidator = unitSystem == UnitSystem.SIMetric
                ? new GenericRangeValidator(Data.MetricMinClearCover, Data.MetricMaxClearCover)
                : new GenericRangeValidator(Data.EnglishMinClearCover, Data.EnglishMaxClearCover);

            // MPa for metric and ksi for anything else; this one label serves both Fc and Fy
            // validation.
            PressureUnit = unitSystem == UnitSystem.SIMetric
                ? UnitSymbolProvider.Megapascal.Symbol
                : UnitSymbolProvider.KiloPoundForcePerSquareInch.Symbol;

            // Millimeters for metric and inches otherwise; only clear cover validation uses it.
            DisplacementUnit = unitSystem == UnitSystem.SIMetric 
                ? UnitSymbolProvider.Millimeter.Symbol 
                : UnitSymbolProvider.Inch.Symbol;
        }

        /// <summary>
        /// Each setting gets its own formatter instance, all built with the same argument 3; only
        /// the Validate methods use them, and MakeValid does not.
        /// </summary>
        public IUnitValueFormatter ClearCoverFormatter { get; } =
            new FloatingPointUnitValueFormatter(3);

        public IUnitValueFormatter FcFormatter { get; } =
            new FloatingPointUnitValueFormatter(3);

        public IUnitValueFormatter FyFormatter { get; } =
            new FloatingPointUnitValueFormatter(3);

        /// <summary>
        /// Gets or sets the setting limits.
        /// </summary>
        public CtiSettingsConstants Data { get; set; } = new CtiSettingsConstants();

        /// <summary>
        /// Gets the display name of the unit that is being shown in the view.
        /// </summary>
        public string PressureUnit{ get; }

        /// <summary>
        /// Gets the display name of the unit that is being shown in the view.
        /// </summary>
        public string DisplacementUnit { get; }

        /// <summary>
        /// The MakeValid methods go straight to the validator and ignore the formatters and unit
        /// symbols.
        /// </summary>
        public double MakeValidClearCover(double value) => clearCoverValidator.MakeValid(value);

        public double MakeValidFc(double value) => fcValidator.MakeValid(value);

        public double MakeValidFy(double value) => fyValidator.MakeValid(value);

        /// <summary>
        /// Each Validate hands the validator its matching formatter and unit symbol; Fc and Fy
        /// share PressureUnit, while clear cover uses DisplacementUnit.
        /// </summary>
        public ValidationResult ValidateClearCover(double value) =>
            clearCoverValidator.Validate(ClearCoverFormatter, value, DisplacementUnit);

        public ValidationResult ValidateFc(double value) =>
            fcValidator.Validate(FcFormatter, value, PressureUnit);

        public ValidationResult ValidateFy(double value) =>
            fyValidator.Validate(FyFormatter, value, PressureUnit);
    }
}
