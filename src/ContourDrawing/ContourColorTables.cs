/*
 * Defines the color data used to draw contour plots and the settings that go with one contour
 * rendering. Two color tables each build a fixed, ordered list of colors once in their constructor
 * and expose it read-only, together with a fill color for invalid elements and a hatch color that
 * both tables share. ContourColor wraps a System.Drawing.Color so each table entry is an object,
 * and its implicit conversion lets the tables be written as plain Color.FromArgb calls.
 * ContourRenderInfo is a separate mutable holder for the grid to draw, a unit factor, a min/max
 * pair and two flags.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ContourDrawing
{
    /// <summary>
    /// Reference wrapper around a Color; because entries are shared objects, setting Color on one
    /// entry changes it for every holder of the table that contains it.
    /// </summary>
    internal sealed class ContourColor
    {
        private Color color;

        public ContourColor(Color color)
        {
            Color = color;
        }

        /// <summary>
        /// Leaves Color at default(Color), which is Color.Empty, until the setter is used.
        /// </summary>
        public ContourColor()
        {
        }

        public Color Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }

        /// <summary>
        /// Lets a Color be used wherever a ContourColor is expected, creating a new wrapper on each
        /// conversion; the entry arrays and the color fields of both tables rely on this.
        /// </summary>
        public static implicit operator ContourColor(Color color)
        {
            return new ContourColor(color);
        }
    }

    /// <summary>
    /// Ten-color scheme; its InvalidElement and HatchColor hold the same values as in
    /// ContourTableStandard, so only the entry list differs.
    /// </summary>
    internal sealed class ContourTableAlternate : ContourColorScheme
    {
        private readonly IReadOnlyList<ContourColor> entries;
        private readonly ContourColor invalidElement = Color.FromArgb(255, 245, 245, 245);
        private readonly ContourColor hatchColor = Color.FromArgb(255, 192, 192, 192);

        public ContourTableAlternate()
        {
            // Built once per instance; IReadOnlyList stops callers from replacing entries but not
            // from setting Color on an entry, and such a change is seen by every user of this
            // instance.
            entries = new ContourColor[]
            {
                Color.FromArgb(255, 3, 85, 192),
                Color.FromArgb(255, 128, 0, 137),
                Color.FromArgb(255, 125, 125, 220),
                Color.FromArgb(255, 59, 147, 156),
                Color.FromArgb(255, 0, 130, 0),
                Color.FromArgb(255, 51, 227, 51),
                Color.FromArgb(255, 126, 126, 0),
                Color.FromArgb(255, 255, 200, 128),
                Color.FromArgb(255, 255, 136, 0),
                Color.FromArgb(255, 210, 0, 0)
            };
        }

        public IReadOnlyList<ContourColor> Entries
        {
            get
            {
                return entries;
            }
        }

        public ContourColor InvalidElement
        {
            get
            {
                return invalidElement;
            }
        }

        public ContourColor HatchColor
        {
            get
            {
                return hatchColor;
            }
        }

        /// <summary>
        /// Returns 10 for this table, so valid indexes into Entries are 0 to 9.
        /// </summary>
        public int Count
        {
            get
            {
                return Entries.Count;
            }
        }
    }

    /// <summary>
    /// Fourteen-color scheme with the same members and the same invalid and hatch colors as
    /// ContourTableAlternate.
    /// </summary>
    internal sealed class ContourTableStandard : ContourColorScheme
    {
        private readonly IReadOnlyList<ContourColor> entries;
        private readonly ContourColor invalidElement = Color.FromArgb(255, 245, 245, 245);
        private readonly ContourColor hatchColor = Color.FromArgb(255, 192, 192, 192);

        public ContourTableStandard()
        {
            entries = new ContourColor[]
            {
                Color.FromArgb(255, 0,   0,   255),
                Color.FromArgb(255, 69,  80,  243),
                Color.FromArgb(255, 72,  139, 245),
                Color.FromArgb(255, 74,  195, 245),
                Color.FromArgb(255, 77,  247, 246),
                Color.FromArgb(255, 1,   255, 0),
                Color.FromArgb(255, 127, 255, 0),
                Color.FromArgb(255, 191, 255, 0),
                Color.FromArgb(255, 255, 255, 0),
                Color.FromArgb(255, 255, 212, 0),
                Color.FromArgb(255, 255, 170, 0),
                Color.FromArgb(255, 255, 128, 0),
                Color.FromArgb(255, 255, 64,  0),
                Color.FromArgb(255, 210, 0,   0)
            };
        }

        public IReadOnlyList<ContourColor> Entries
        {
            get
            {
                return entries;
            }
        }

        public ContourColor InvalidElement
        {
            get
            {
                return invalidElement;
            }
        }

        public ContourColor HatchColor
        {
            get
            {
                return hatchColor;
            }
        }

        /// <summary>
        /// Returns 14 for this table, so valid indexes into Entries are 0 to 13.
        /// </summary>
        public int Count
        {
            get
            {
                return Entries.Count;
            }
        }
    }

    /// <summary>
    /// Each setter stores its value as given, with no checks; a new instance starts with Contours
    /// null, both flags false, and UnitConversion, Min and Max at 0.
    /// </summary>
    internal sealed class ContourRenderInfo
    {
        private Model.ResultGrid contours;
        private bool mustCalculateDisplacement;
        private float unitConversion;
        private float min;
        private float max;
        private bool currentSelectionIsDisplacement;

        public Model.ResultGrid Contours
        {
            get
            {
                return contours;
            }

            set
            {
                contours = value;
            }
        }

        public bool MustCalculateDisplacement
        {
            get
            {
                return mustCalculateDisplacement;
            }

            set
            {
                mustCalculateDisplacement = value;
            }
        }

        public float UnitConversion
        {
            get
            {
                return unitConversion;
            }

            set
            {
                unitConversion = value;
            }
        }

        public float Min
        {
            get
            {
                return min;
            }

            set
            {
                min = value;
            }
        }

        public float Max
        {
            get
            {
                return max;
            }

            set
            {
                max = value;
            }
        }

        public bool CurrentSelectionIsDisplacement
        {
            get
            {
                return currentSelectionIsDisplacement;
            }

            set
            {
                currentSelectionIsDisplacement = value;
            }
        }
    }
}
