/*
 * Holds one legend row: a colour plus a lower and an upper bound, each kept both as a number and
 * as display text.
 */
using System.Drawing;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours
{
    public sealed class ContourLegendItem
    {
        System.Drawing.Color color;
        string minText;
        string maxText;
        double minValue;
        double maxValue;

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Text and numeric bounds are set separately; nothing here keeps MinText in step with
        /// MinValue or MaxText with MaxValue.
        /// </summary>
        public string MinText
        {
            get { return minText; }
            set { minText = value; }
        }

        public string MaxText
        {
            get { return maxText; }
            set { maxText = value; }
        }

        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }
    }
}
