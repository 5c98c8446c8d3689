/*
 * Project-model counterpart of the storage DraftingSettings. It converts its four groups of
 * settings (drawing grid, dynamic input, snapping and status bar) to and from the storage type,
 * passing each group through that group's own ToStorageModel or FromStorageModel.
 */
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Model
{
    /// <summary>
    /// The drafting aids saved with a project: drawing grid, dynamic input, snapping and status bar.
    /// </summary>
    public sealed class DraftingSettings
    {
        public DrawingGridSettings DrawingGridSettings { get; set; }

        public DynamicInputSettings DynamicInputSettings { get; set; }

        public SnappingSettings SnappingSettings { get; set; }

        public StatusBarSettings StatusBarSettings { get; set; }

        /// <summary>
        /// Builds a new storage object, converting each of the four groups through its own
        /// ToStorageModel.
        /// </summary>
        public CoreAssets.AppManager.Mats.StorageModel.Entities.DraftingSettings ToStorageModel()
        {
            return new CoreAssets.AppManager.Mats.StorageModel.Entities.DraftingSettings
            {
                DrawingGridSettings = this.DrawingGridSettings.ToStorageModel(),
                DynamicInputSettings = this.DynamicInputSettings.ToStorageModel(),
                SnappingSettings = this.SnappingSettings.ToStorageModel(),
                StatusBarSettings = this.StatusBarSettings.ToStorageModel()
            };
        }

        /// <summary>
        /// Builds all four groups from the matching members of settings; settings must not be null,
        /// because its members are read directly.
        /// </summary>
        public static DraftingSettings FromStorageModel(CoreAssets.AppManager.Mats.StorageModel.Entities.DraftingSettings settings)
        {
            return new DraftingSettings
            {
                DrawingGridSettings = DrawingGridSettings.FromStorageModel(settings.DrawingGridSettings),
                DynamicInputSettings = DynamicInputSettings.FromStorageModel(settings.DynamicInputSettings),
                SnappingSettings = SnappingSettings.FromStorageModel(settings.SnappingSettings),
                StatusBarSettings = StatusBarSettings.FromStorageModel(settings.StatusBarSettings)
            };
        }
    }
}
