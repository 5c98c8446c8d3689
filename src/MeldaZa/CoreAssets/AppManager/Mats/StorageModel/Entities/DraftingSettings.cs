/*
 * Holds the four drafting setting parts of a model. The default constructor gives each part a new
 * instance. The copy constructor passes each part of the source to that part type's own
 * constructor, so how deep the copy goes depends on those types.
 */
using System;
using Drafting;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Drawing grid, dynamic input, snapping and status bar settings saved with a model; every part
    /// starts non-null.
    /// </summary>
    public sealed class DraftingSettings
    {
        public DraftingSettings()
        {
            DrawingGridSettings = new DrawingGridData();
            DynamicInputSettings = new DynamicInputData();
            SnappingSettings = new SnapSettings();
            StatusBarSettings = new StatusBarData();
        }

        public DraftingSettings(DraftingSettings other)
        {
            // A null source throws before any part is assigned.
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            DrawingGridSettings = new DrawingGridData(other.DrawingGridSettings);
            DynamicInputSettings = new DynamicInputData(other.DynamicInputSettings);
            SnappingSettings = new SnapSettings(other.SnappingSettings);
            StatusBarSettings = new StatusBarData(other.StatusBarSettings);
        }

        /// <summary>
        /// The setters accept any value, null included, so the non-null start holds only until a
        /// caller replaces a part.
        /// </summary>
        public DrawingGridData DrawingGridSettings { get; set; }

        public DynamicInputData DynamicInputSettings { get; set; }

        public SnapSettings SnappingSettings { get; set; }

        public StatusBarData StatusBarSettings { get; set; }
    }
}
