/*
 * Maps between x and y on a fixed line, in both directions.
 */
namespace MeldaZa.CoreAssets.GUI.DesktopControls.Utils
{
    /// <summary>
    /// The straight line y = Slope * x + Intercept.
    /// </summary>
    public sealed class LinearEquation
    {
        public LinearEquation(double slope, double intercept)
        {
            Slope = slope;
            Intercept = intercept;
        }

        public double Slope { get; }

        public double Intercept { get; }

        public double GetY(double x) => Slope * x + Intercept;

        /// <summary>
        /// Inverts GetY: with slope 2 and intercept 1, y 21 gives x 10; with slope 0 the division
        /// yields infinity or NaN.
        /// </summary>
        public double GetX(double y) => (y - Intercept) / Slope;
    }
}
