/*
 * Holds model-wide settings: the four workspace bounds, unit system, design code, project
 * description, a user timestamp, label ordering for both axes, circle segment count, edge
 * extensions and a contour flag. It is built from bounds alone, empty, or as a copy of another
 * instance.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    public sealed class ModelInfo
    {
        /// <summary>
        /// Sets only the four bounds; every other property keeps its type default, for example
        /// NumberOfSegmentsInCircle 0 and ProjectDescription null.
        /// </summary>
        public ModelInfo(double leftWorkspaceBound, double rightWorkspaceBound, double topWorkspaceBound, double bottomWorkspaceBound)
        {
            LeftWorkspaceBound = leftWorkspaceBound;
            BottomWorkspaceBound = bottomWorkspaceBound;
            TopWorkspaceBound = topWorkspaceBound;
            RightWorkspaceBound = rightWorkspaceBound;
        }

        public ModelInfo()
        { }

        /// <summary>
        /// Copies all fourteen properties by assignment, so a property added later needs a line
        /// here or copies lose it.
        /// </summary>
        public ModelInfo(ModelInfo other)
        {
            if (other == null)
            {
                // The exception carries no parameter name, unlike the other copy constructors in
                // these entities.
                throw new ArgumentNullException();
            }

            LeftWorkspaceBound = other.LeftWorkspaceBound;
            RightWorkspaceBound = other.RightWorkspaceBound;
            TopWorkspaceBound = other.TopWorkspaceBound;
            BottomWorkspaceBound = other.BottomWorkspaceBound;
            UnitSystem = other.UnitSystem;
            DesignCode = other.DesignCode;
            ProjectDescription = other.ProjectDescription;
            UserDateTime = other.UserDateTime;
            VerticalLabelOrderAndType = other.VerticalLabelOrderAndType;
            HorizontalLabelOrderAndType = other.HorizontalLabelOrderAndType;
            NumberOfSegmentsInCircle = other.NumberOfSegmentsInCircle;
            EdgeExtensionVertical = other.EdgeExtensionVertical;
            EdgeExtensionHorizontal = other.EdgeExtensionHorizontal;
            ContourLimitedByMaxMin = other.ContourLimitedByMaxMin;
        }

        public double LeftWorkspaceBound { get; set; }

        public double RightWorkspaceBound { get; set; }

        public double TopWorkspaceBound { get; set; }

        public double BottomWorkspaceBound { get; set; }

        public UnitSystem UnitSystem { get; set; }

        public DesignCodeId DesignCode { get; set; }

        public string ProjectDescription { get; set; }

        public DateTime UserDateTime { get; set; }

        public LabelOrderAndType VerticalLabelOrderAndType { get; set; }

        public LabelOrderAndType HorizontalLabelOrderAndType { get; set; }

        /// <summary>
        /// No lower bound is enforced here; the value is stored as given.
        /// </summary>
        public int NumberOfSegmentsInCircle { get; set; }

        public double EdgeExtensionVertical { get; set; }

        public bool ContourLimitedByMaxMin { get; set; }

        public double EdgeExtensionHorizontal { get; set; }
    }
}
