using System.Collections.Generic;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;

namespace ModelSupport
{
    /// <summary>
    /// Holds the state of a template while it is being edited.
    /// </summary>
    public sealed partial class TemplateEditSession
    {
        /// <summary>
        /// Null until set; the constructor assigns neither name nor language code, so readers must
        /// allow for a null name.
        /// </summary>
        private string _name;
        private string _languageCode;
        /// <summary>
        /// Definition, unit system and design code are fixed at construction and cannot be swapped
        /// later; a session for a different code or unit system needs a new instance.
        /// </summary>
        private readonly TemplateDefinition _definition;
        private readonly UnitSystem _unitSystem;
        private readonly DesignCodeId _designCode;
        private TemplatesGroup _templatesGroup;
        private string _groupName;
        /// <summary>
        /// Created with the session and never replaced, so callers may keep the reference and see
        /// later changes.
        /// </summary>
        private readonly ResolvedUnits _units = new ResolvedUnits();
        /// <summary>
        /// Every list is created once and is readonly, so it is never null and starts empty; edits
        /// go through the list returned by its property, not by replacing it.
        /// </summary>
        private readonly List<ParameterRuntime> _parameters = new List<ParameterRuntime>();
        private readonly List<ColumnDefinition> _columnDefinitions = new List<ColumnDefinition>();
        private readonly List<PileDefinition> _pileDefinitions = new List<PileDefinition>();
        private readonly List<SoilDefinition> _soilDefinitions = new List<SoilDefinition>();
        private readonly List<SoilDefinition> _soilAtPileBaseDefinitions = new List<SoilDefinition>();
        private readonly List<TemplateImage> _images = new List<TemplateImage>();
        private readonly List<AreaLoadSpecs> _areaLoads = new List<AreaLoadSpecs>();
        private readonly List<PointLoadSpecs> _pointLoads = new List<PointLoadSpecs>();
        /// <summary>
        /// Selections are kept apart from their lists and are not checked against them, so removing
        /// an item from a list does not clear its selection.
        /// </summary>
        private ColumnDefinition _selectedColumnDefinition;
        private PileDefinition _selectedPileDefinition;
        private SoilDefinition _selectedSoilDefinition;
        private SoilDefinition _selectedSoilAtPileBaseDefinition;

        /// <summary>
        /// No argument is checked here, so a null definition is stored as given.
        /// </summary>
        public TemplateEditSession(TemplateDefinition definition, UnitSystem unitSystem, DesignCodeId designCode)
        {
            _definition = definition;
            _unitSystem = unitSystem;
            _designCode = designCode;
        }

        /// <summary>
        /// No setter; callers change preferences on the shared instance.
        /// </summary>
        public ResolvedUnits Units
        {
            get { return _units; }
        }

        /// <summary>
        /// Gets or sets the name of the template.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the localization language code.
        /// </summary>
        public string LanguageCode
        {
            get { return _languageCode; }
            set { _languageCode = value; }
        }

        /// <summary>
        /// Gets the template definition.
        /// </summary>
        public TemplateDefinition Definition
        {
            get { return _definition; }
        }

        /// <summary>
        /// Gets the unit system.
        /// </summary>
        public UnitSystem UnitSystem
        {
            get { return _unitSystem; }
        }

        /// <summary>
        /// Gets the design code identifier.
        /// </summary>
        public DesignCodeId DesignCode
        {
            get { return _designCode; }
        }

        /// <summary>
        /// Gets or sets the templates group.
        /// </summary>
        public TemplatesGroup TemplatesGroup
        {
            get { return _templatesGroup; }
            set { _templatesGroup = value; }
        }

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so anything a caller adds or removes changes the
        /// session directly.
        /// </summary>
        public List<ParameterRuntime> Parameters
        {
            get { return _parameters; }
        }

        public List<ColumnDefinition> ColumnDefinitions
        {
            get { return _columnDefinitions; }
        }

        public List<PileDefinition> PileDefinitions
        {
            get { return _pileDefinitions; }
        }

        public List<SoilDefinition> SoilDefinitions
        {
            get { return _soilDefinitions; }
        }

        /// <summary>
        /// Held apart from SoilDefinitions, so a soil placed at the pile base does not appear in
        /// the general soil list unless also added there.
        /// </summary>
        public List<SoilDefinition> SoilAtPileBaseDefinitions
        {
            get { return _soilAtPileBaseDefinitions; }
        }

        public List<TemplateImage> Images
        {
            get { return _images; }
        }

        /// <summary>
        /// Gets or sets the selected column definition.
        /// </summary>
        public ColumnDefinition SelectedColumnDefinition
        {
            get { return _selectedColumnDefinition; }
            set { _selectedColumnDefinition = value; }
        }

        /// <summary>
        /// Gets or sets the selected pile definition.
        /// </summary>
        public PileDefinition SelectedPileDefinition
        {
            get { return _selectedPileDefinition; }
            set { _selectedPileDefinition = value; }
        }

        /// <summary>
        /// Gets or sets the selected soil definition.
        /// </summary>
        public SoilDefinition SelectedSoilDefinition
        {
            get { return _selectedSoilDefinition; }
            set { _selectedSoilDefinition = value; }
        }

        /// <summary>
        /// Gets or sets the selected soil at pile base definition.
        /// </summary>
        public SoilDefinition SelectedSoilAtPileBaseDefinition
        {
            get { return _selectedSoilAtPileBaseDefinition; }
            set { _selectedSoilAtPileBaseDefinition = value; }
        }

        /// <summary>
        /// Live list; starts empty and is never null.
        /// </summary>
        public List<AreaLoadSpecs> AreaLoads
        {
            get { return _areaLoads; }
        }

        /// <summary>
        /// Live list; starts empty and is never null.
        /// </summary>
        public List<PointLoadSpecs> PointLoads
        {
            get { return _pointLoads; }
        }
    }
}
