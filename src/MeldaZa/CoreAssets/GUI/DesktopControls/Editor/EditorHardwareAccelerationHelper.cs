using System;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor
{
    /// <summary>
    /// Whether the Eyeshot editors render with hardware acceleration, per kind of viewport.
    /// </summary>
    public static class EditorHardwareAccelerationHelper
    {
        /// <summary>
        /// The editors shown to the user.
        /// </summary>
        public static ViewportAccelerationSetting TopViewport { get; } = new ViewportAccelerationSetting();

        /// <summary>
        /// The off-screen editors that render report images.
        /// </summary>
        public static ViewportAccelerationSetting BackgroundViewport { get; } = new ViewportAccelerationSetting();

        /// <summary>
        /// The acceleration setting of one kind of viewport: read from the provider when one is set.
        /// </summary>
        public sealed class ViewportAccelerationSetting
        {
            /// <summary>
            /// Supplies the current setting (e.g. from the user settings); null: false.
            /// </summary>
            public Func<bool> IsHardwareAccelerationEnabledProvider { get; set; }

            public bool IsHardwareAccelerationEnabled => IsHardwareAccelerationEnabledProvider?.Invoke() ?? false;
        }
    }
}
