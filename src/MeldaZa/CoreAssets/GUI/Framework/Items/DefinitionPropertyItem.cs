namespace MeldaZa.CoreAssets.GUI.Framework.Items
{
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.CoreAssets.Units.Formatters;
    using MeldaZa.CoreAssets.Units.UnitSets;
    using System.Globalization;

    /// <summary>
    /// Represents one definition property item.
    /// </summary>
    public sealed class DefinitionPropertyItem
    {
        #region Constants

        /// <summary>
        /// Joins name and unit symbol with one space, e.g. "Length" and "mm" give "Length mm".
        /// </summary>
        private const string ConstLabelFormat = "{0} {1}";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionPropertyItem"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        /// <param name="category">The category.</param>
        public DefinitionPropertyItem(string propertyName, string value, string category)
        {
            // Name and value are required; category may be null.
            ValidationHelper.IsNotNull(propertyName, nameof(propertyName), Component.GUIFramework, "{E42CF09F-57E8-49B3-A391-0E662DA6B3EB}");
            ValidationHelper.IsNotNull(value, nameof(value), Component.GUIFramework, "{78ED5D96-47CC-46D6-BA32-4A8E72564BEF}");

            // The value is shown exactly as given, with no unit formatting.
            this.Label = propertyName;
            this.Value = value;
            this.Category = category;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionPropertyItem"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        /// <param name="category">The category.</param>
        /// <param name="unit">The unit.</param>
        public DefinitionPropertyItem(string propertyName, object value, string category, IUnit unit)
        {
            // The unit is required because both the label and the displayed value come from it.
            ValidationHelper.IsNotNull(propertyName, nameof(propertyName), Component.GUIFramework, "{6C73D67D-3AFF-4A14-AD8A-43CD57CE729E}");
            ValidationHelper.IsNotNull(value, nameof(value), Component.GUIFramework, "{27201231-949A-41CB-9DDA-04BAB848ACD8}");
            ValidationHelper.IsNotNull(unit, nameof(unit), Component.GUIFramework, "{BAFE37FF-D85B-4740-B197-416D129719F2}");

            // Uses the current culture, as does the label format in the other unit constructors.
            this.Label = string.Format(CultureInfo.CurrentCulture, ConstLabelFormat, propertyName, unit.UnitSymbol.SquareFormattedSymbol);
            // For numeric values ToString uses the current culture, so the formatter receives a
            // culture-specific string.
            this.Value = unit.UnitValueFormatter.CreateDisplayValue(value.ToString());
            this.Category = category;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionPropertyItem"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        /// <param name="category">The category.</param>
        /// <param name="unitValueFormatter">The unit value formatter.</param>
        public DefinitionPropertyItem(string propertyName, object value, string category, IUnitValueFormatter unitValueFormatter)
        {
            ValidationHelper.IsNotNull(propertyName, nameof(propertyName), Component.GUIFramework, "{586E0680-D602-428C-BF8F-94D9D57870CF}");
            ValidationHelper.IsNotNull(value, nameof(value), Component.GUIFramework, "{015A3C0A-7A18-4117-8526-6F2A1BB2D8FA}");
            ValidationHelper.IsNotNull(unitValueFormatter, nameof(unitValueFormatter), Component.GUIFramework, "{8AEE9735-670F-41A4-8BC6-D01BEA918888}");

            // The label carries no unit symbol; only the value goes through the formatter.
            this.Label = propertyName;
            this.Value = unitValueFormatter.CreateDisplayValue(value.ToString());
            this.Category = category;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionPropertyItem"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        public DefinitionPropertyItem(string propertyName, string value)
        {
            ValidationHelper.IsNotNull(propertyName, nameof(propertyName), Component.GUIFramework, "{645A9679-1986-41C7-B5ED-3363569FA29B}");
            ValidationHelper.IsNotNull(value, nameof(value), Component.GUIFramework, "{6E47E56F-427D-4DD5-B4D6-74887C2DB629}");

            // Category is not set here and stays null.
            this.Label = propertyName;
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionPropertyItem"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        /// <param name="unitValueFormatter">The unit value formatter.</param>
        /// <param name="unitSymbol">The unit symbol.</param>
        public DefinitionPropertyItem(string propertyName, object value, IUnitValueFormatter unitValueFormatter, string unitSymbol)
        {
            // unitSymbol is not checked. A null symbol formats as empty, so "Width" gives "Width "
            // with a trailing space.
            ValidationHelper.IsNotNull(propertyName, nameof(propertyName), Component.GUIFramework, "{E1AB07D1-5D4D-42B3-A646-6F4DEA7983ED}");
            ValidationHelper.IsNotNull(value, nameof(value), Component.GUIFramework, "{1C09C158-C1C8-41DE-95C7-132E47FEE0B8}");
            ValidationHelper.IsNotNull(unitValueFormatter, nameof(unitValueFormatter), Component.GUIFramework, "{0C7E8EEA-4AF4-4261-93BB-7DDB09C68DD9}");

            this.Label = string.Format(CultureInfo.CurrentCulture, ConstLabelFormat, propertyName, unitSymbol);
            // Category stays null; the five-argument constructor below sets it.
            this.Value = unitValueFormatter.CreateDisplayValue(value.ToString());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionPropertyItem"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        /// <param name="unitValueFormatter">The unit value formatter.</param>
        /// <param name="unitSymbol">The unit symbol.</param>
        /// <param name="category">The category.</param>
        public DefinitionPropertyItem(string propertyName, object value, IUnitValueFormatter unitValueFormatter, string unitSymbol, string category)
        {
            // Same checks and label rule as the four-argument constructor, plus the category.
            ValidationHelper.IsNotNull(propertyName, nameof(propertyName), Component.GUIFramework, "{E1AB07D1-5D4D-42B3-A646-6F4DEA7983ED}");
            ValidationHelper.IsNotNull(value, nameof(value), Component.GUIFramework, "{1C09C158-C1C8-41DE-95C7-132E47FEE0B8}");
            ValidationHelper.IsNotNull(unitValueFormatter, nameof(unitValueFormatter), Component.GUIFramework, "{0C7E8EEA-4AF4-4261-93BB-7DDB09C68DD9}");

            this.Label = string.Format(CultureInfo.CurrentCulture, ConstLabelFormat, propertyName, unitSymbol);
            this.Value = unitValueFormatter.CreateDisplayValue(value.ToString());
            this.Category = category;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionPropertyItem"/> class.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        /// <param name="unitValueFormatter">The unit value formatter.</param>
        public DefinitionPropertyItem(string propertyName, object value, IUnitValueFormatter unitValueFormatter)
        {
            ValidationHelper.IsNotNull(propertyName, nameof(propertyName), Component.GUIFramework, "{CA0286D0-163C-4FB0-B111-92FA486A265A}");
            ValidationHelper.IsNotNull(value, nameof(value), Component.GUIFramework, "{757DD450-88A5-466D-950D-4A8AD14A345C}");
            ValidationHelper.IsNotNull(unitValueFormatter, nameof(unitValueFormatter), Component.GUIFramework, "{A522D973-2EEC-45EF-A92E-3EF7FA9358A4}");

            // Plain label, formatted value, and Category stays null.
            this.Label = propertyName;
            this.Value = unitValueFormatter.CreateDisplayValue(value.ToString());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the label.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Gets the index of the order.
        /// </summary>
        public int OrderIndex { get; set; }

        #endregion
    }
}
