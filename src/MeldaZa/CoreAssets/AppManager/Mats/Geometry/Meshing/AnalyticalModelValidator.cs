/*
 * Checks an analytical mesh model with three FluentValidation rules, each applied to the whole
 * model. The rules compare the element count and the joint count with the model's limits. They
 * also require that every node with assigned data in the stored model lies on a meshed element or
 * an existing joint. The stored model is given once through the constructor and read only by the
 * third rule.
 */
using System.Linq;
using FluentValidation;
using MeshUtilities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    public sealed class AnalyticalModelValidator : AbstractValidator<AnalyticalModel>
    {
        private readonly MainStorageModel storageModel;

        public AnalyticalModelValidator(MainStorageModel model)
        {
            storageModel = model;

            RuleFor(m => m)
                .Must(IsElementCountWithinLimit)
                .WithMessage(Strings.StringNoOfElementsExceedsProgramLimitationOf0.FormatText(AnalyticalModel.MaxSupportedNumberOfElements).Dot());

            RuleFor(m => m)
                .Must(IsNodeCountWithinLimit)
                .WithMessage(Strings.StringNoOfNodesExceedsProgramLimitationOf0.FormatText(AnalyticalModel.MaxSupportedNumberOfNodes).Dot());

            RuleFor(m => m)
                .Must(AreAssignedNodesInsideSlab)
                .WithMessage($@"{Strings.StringNodeSWithAssignedPropertiesExistOutsideTheSlab.Dot().NewLine()}{Strings.StringReviewTheModel.Dot()}");
        }

        private bool IsNodeCountWithinLimit(AnalyticalModel model)
        {
            return (model != null) && (model.Joints.Count <= AnalyticalModel.MaxSupportedNumberOfNodes);
        }

        private bool IsElementCountWithinLimit(AnalyticalModel model)
        {
            return (model != null) && (model.NumberOfElements <= AnalyticalModel.MaxSupportedNumberOfElements);
        }

        private bool AreAssignedNodesInsideSlab(AnalyticalModel model)
        {
            // Only nodes with assigned data are checked, and the set drops duplicates. The first
            // node that fails ends the check with false.
            foreach (Node node in storageModel.Nodes
                .Where(n => n.HasAssignedData())
                .OrderBy(n => n.Location.X).ThenBy(n => n.Location.Y)
                .ToHashSet())
            {
                // FindLineIndex gives the first grid line at or above the rounded coordinate, so
                // with LinesY [0, 2.5, 5] and Y = 3.1 the row is 2. A coordinate more than
                // LineTolerance past the last line yields -1.
                int row = CoordinateRounding.FindLineIndex(model.Lines.LinesY, CoordinateRounding.RoundToTenDecimals(node.Location.Y));
                int column = CoordinateRounding.FindLineIndex(model.Lines.LinesX, CoordinateRounding.RoundToTenDecimals(node.Location.X));

                MeshElement element = model.GetElementAt(column, row);
                // A missing element, or one without both shapes, is not yet a failure, because a
                // joint within 0.0002 of the node still lets it pass.
                if ((element?.Shape == null) || (element.ModelShape == null))
                {
                    double x = CoordinateRounding.RoundToTenDecimals(node.Location.X);
                    double y = CoordinateRounding.RoundToTenDecimals(node.Location.Y);
                    if (!model.FindJointId(x, y, 0.0002).HasValue)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
