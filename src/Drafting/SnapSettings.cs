/*
 * Carries grid-snap and object-snap options: X and Y snap spacing plus on/off flags for each snap
 * source. A constructor duplicates an existing settings instance.
 */
using System;

namespace Drafting
{
    public sealed class SnapSettings
    {
        public SnapSettings()
        {

        }

        /// <summary>
        /// Throws ArgumentNullException on null, then copies every property one by one. A property
        /// added later must also be copied here, or copies will drop it.
        /// </summary>
        public SnapSettings(SnapSettings other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            SnapSpacingX = other.SnapSpacingX;
            SnapSpacingY = other.SnapSpacingY;
            EqualXAndYSpacing = other.EqualXAndYSpacing;
            SnapStructuralGrid = other.SnapStructuralGrid;
            SnapDrawingGrid = other.SnapDrawingGrid;
            SnapObjects = other.SnapObjects;
            SnapObjectsCentroid = other.SnapObjectsCentroid;
            SnapIntersection = other.SnapIntersection;
            SnappingGridEnabled = other.SnappingGridEnabled;
            ObjectSnappingEnabled = other.ObjectSnappingEnabled;
        }

        public double SnapSpacingX { get; set; }

        public double SnapSpacingY { get; set; }

        /// <summary>
        /// The flag is only stored; nothing here keeps SnapSpacingY equal to SnapSpacingX when it
        /// is set.
        /// </summary>
        public bool EqualXAndYSpacing { get; set; }

        public bool SnapStructuralGrid { get; set; }

        public bool SnapDrawingGrid { get; set; }

        public bool SnapObjects { get; set; }

        public bool SnapObjectsCentroid { get; set; }

        public bool SnapIntersection { get; set; }

        public bool SnappingGridEnabled { get; set; }

        public bool ObjectSnappingEnabled { get; set; }
    }
}
