/*
 * Holds fixed unit-dependent settings for the CTI export as read-only values, one set for English
 * units and one for metric. Each set has a default and an allowed minimum and maximum for Fc, Fy
 * and clear cover. Every value is assigned once in the constructor, so an instance never changes.
 */
namespace MeldaZa.Products.Mats.ViewModels.ExportCTI
{
    internal sealed class CtiSettingsConstants
    {
        public CtiSettingsConstants()
        {
            // Each default lies inside its own range. For example, English Fc 5.0 is within
            // 2.0..12.0, and metric Fy 400.0 is within 68.95..551.6. Any changed default or bound
            // should keep that relation so a default never starts out of range.
            this.DefaultEnglishFc = 5.0;
            this.DefaultEnglishFy = 60.0;
            this.DefaultEnglishClearCover = 2.0;
            this.DefaultMetricFc = 25.0;
            this.DefaultMetricFy = 400.0;
            this.DefaultMetricClearCover = 50.0;
            this.EnglishMinMaterialFc = 2.0;
            this.EnglishMaxMaterialFc = 12.0;
            this.EnglishMinMaterialFy = 10.0;
            this.EnglishMaxMaterialFy = 80.0;
            // The clear-cover lower bounds are small positive numbers rather than zero, so a cover
            // of exactly 0 falls below either unit system's minimum.
            this.EnglishMinClearCover = 0.001;
            this.EnglishMaxClearCover = 999.0;
            this.MetricMinMaterialFc = 13.79;
            this.MetricMaxMaterialFc = 82.74;
            this.MetricMinMaterialFy = 68.95;
            this.MetricMaxMaterialFy = 551.6;
            this.MetricMinClearCover = 1.0;
            this.MetricMaxClearCover = 25000.0;
        }

        public double EnglishMinMaterialFc { get; }

        public double EnglishMaxMaterialFc { get; }

        public double EnglishMinClearCover { get; }

        public double EnglishMinMaterialFy { get; }

        public double EnglishMaxMaterialFy { get; }

        public double MetricMinMaterialFc { get; }

        public double MetricMaxMaterialFc { get; }

        public double MetricMinClearCover { get; }

        public double MetricMinMaterialFy { get; }

        public double MetricMaxMaterialFy { get; }

        public double EnglishMaxClearCover { get; }

        public double MetricMaxClearCover { get; }

        public double DefaultEnglishFc { get; }

        public double DefaultEnglishFy { get; }

        public double DefaultMetricFc { get; }

        public double DefaultMetricFy { get; }

        public double DefaultMetricClearCover { get; }

        public double DefaultEnglishClearCover { get; }
    }
}
