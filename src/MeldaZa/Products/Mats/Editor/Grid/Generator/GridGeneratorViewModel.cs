/*
 * Backs a dialog that turns typed spacing strings into new grid lines. SpacingParser reads the
 * spacing text twice: when a spacing property is set, to record validation errors, and again when
 * the generate command runs, to get coordinates. Generation checks the per-direction limit from
 * IMatsLimits and then works inside one composite undo action. There it can remove the existing
 * lines of each enabled direction, adds the new lines with merging and labelling, reapplies
 * spacing and refreshes snapping and rendering. Defaults depend on the model's selected length
 * unit. They are reset whenever the project's model changes, and Show refreshes them when that
 * unit has changed or errors were left over.
 */
namespace MeldaZa.Products.Mats.Editor.Grid.Generator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;

    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Logger;
    using MeldaZa.CoreAssets.Units;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using MeldaZa.Products.Mats.Rendering.API;
    using MeldaZa.Products.Mats.ViewModels.Core;
    using MeldaZa.Products.Mats.ViewModels.Core.API;

    using Telerik.Windows.Controls;

    internal sealed class GridGeneratorViewModel : MatsViewModelBase<IGridGeneratorView>, IGridGeneratorViewModel
    {
        /// <summary>
        /// A single parser serves both validation and coordinate generation.
        /// </summary>
        private readonly SpacingParser parser;
        private readonly IMatsLimits matsLimits;

        private bool generateVertical;
        private bool generateHorizontal;
        private double horizontalStart;
        private double verticalStart;
        private string verticalSpacing;
        private string horizontalSpacing;
        private bool removeExistingGridLines;
        /// <summary>
        /// The unit whose defaults were loaded at the last Show; it is null until the first Show,
        /// so the first call always loads that unit's defaults.
        /// </summary>
        private LengthUnit? lastUnit;

        public GridGeneratorViewModel(Lazy<IGridGeneratorView> view, IViewModelServices services, IMatsLimits matsLimits)
            : base(view, services)
        {
            this.matsLimits = matsLimits;
            this.parser = new SpacingParser();
            this.GenerateCommand = new DelegateCommand(this.MyExecuteGenerateCommand, this.MyCanExecuteGenerateCommand);
            this.CloseCommand = new DelegateCommand(this.MyExecuteCloseCommand);
            // Writes the fields without change notifications during construction; the ModelChanged
            // handler repeats the reset with notifications.
            this.ResetToDefault(false);

            this.Project.ModelChanged += (s, e) =>
                {
                    this.ResetToDefault(true);
                };
        }

        public DelegateCommand CloseCommand { get; }

        public DelegateCommand GenerateCommand { get; }

        public bool GenerateVertical
        {
            get
            {
                return this.generateVertical;
            }

            set
            {
                if (this.generateVertical != value)
                {
                    this.generateVertical = value;

                    // Unchecking the direction replaces an invalid start with 0 and an invalid
                    // spacing with the unit default, so errors on a disabled direction no longer
                    // count in HasErrors, which stops generation.
                    if (value == false)
                    {
                        if (this.CheckIfPropertyHasErrors("VerticalStart"))
                        {
                            this.VerticalStart = 0;
                        }

                        if (this.CheckIfPropertyHasErrors("VerticalSpacing"))
                        {
                            var units = (LengthUnit)this.Project.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitCode;
                            var defaultValues = GeneratorDefaultValues.Get(units);

                            // The X default is the vertical spacing and Y the horizontal one,
                            // matching ResetToDefault and Show.
                            this.VerticalSpacing = defaultValues.X;
                        }
                    }

                    this.RaisePropertyChanged();
                }
            }
        }

        public bool GenerateHorizontal
        {
            get
            {
                return this.generateHorizontal;
            }

            set
            {
                if (this.generateHorizontal != value)
                {
                    this.generateHorizontal = value;

                    if (value == false)
                    {
                        if (this.CheckIfPropertyHasErrors("HorizontalStart"))
                        {
                            this.HorizontalStart = 0;
                        }

                        if (this.CheckIfPropertyHasErrors("HorizontalSpacing"))
                        {
                            var units = (LengthUnit)this.Project.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitCode;
                            var defaultValues = GeneratorDefaultValues.Get(units);

                            this.HorizontalSpacing = defaultValues.Y;
                        }
                    }

                    this.RaisePropertyChanged();
                }
            }
        }

        public double HorizontalStart
        {
            get
            {
                return this.horizontalStart;
            }

            set
            {
                this.horizontalStart = value;
                // ValidateProperty gets the property name through CallerMemberName; for the start
                // properties it records nothing, so only the spacing strings are checked.
                this.ValidateProperty();
                this.RaisePropertyChanged();
            }
        }

        public double VerticalStart
        {
            get
            {
                return this.verticalStart;
            }

            set
            {
                this.verticalStart = value;
                this.ValidateProperty();
                this.RaisePropertyChanged();
            }
        }

        public string VerticalSpacing
        {
            get
            {
                return this.verticalSpacing;
            }

            set
            {
                this.verticalSpacing = value;
                this.ValidateProperty();
                this.RaisePropertyChanged();
            }
        }

        public string HorizontalSpacing
        {
            get
            {
                return this.horizontalSpacing;
            }

            set
            {
                this.horizontalSpacing = value;
                this.ValidateProperty();
                this.RaisePropertyChanged();
            }
        }

        public bool RemoveExistingGridLines
        {
            get
            {
                return this.removeExistingGridLines;
            }

            set
            {
                if (this.removeExistingGridLines != value)
                {
                    this.removeExistingGridLines = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public void Show()
        {
            var lengthUnit = (LengthUnit)this.Project.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitCode;
            // Captured before ClearErrors so that errors left from the previous session still
            // force fresh spacing defaults.
            var oldHasErrors = this.HasErrors;

            if (this.CheckIfPropertyHasErrors("HorizontalStart"))
            {
                this.HorizontalStart = 0;
            }

            if (this.CheckIfPropertyHasErrors("VerticalStart"))
            {
                this.VerticalStart = 0;
            }

            // Clears all recorded errors, including spacing errors; the spacing text is not
            // validated again here.
            this.ClearErrors();

            if (lengthUnit != this.lastUnit || oldHasErrors)
            {
                var newDefaultValues = GeneratorDefaultValues.Get(lengthUnit);

                // Set through the fields to skip validation, with the change events raised by hand
                // afterwards.
                this.verticalSpacing = newDefaultValues.X;
                this.horizontalSpacing = newDefaultValues.Y;

                this.RaisePropertyChanged("VerticalSpacing");
                this.RaisePropertyChanged("HorizontalSpacing");

                this.lastUnit = lengthUnit;
            }

            ((Window)this.View).InvalidateVisual();
            this.View.SetOwner(this.Services.WindowLocator.FindMainWindow());
            // ShowDialog blocks until the dialog closes, with the main window as its owner.
            this.View.ShowDialog();
        }

        private void ResetToDefault(bool raisePropChanged)
        {
            // The defaults depend on the selected structure-dimension length unit;
            // RemoveExistingGridLines and lastUnit are left untouched.
            var defaultValues = GeneratorDefaultValues.Get((LengthUnit)this.Project.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitCode);

            this.generateHorizontal = true;
            this.generateVertical = true;

            this.verticalStart = 0;
            this.horizontalStart = 0;

            this.verticalSpacing = defaultValues.X;
            this.horizontalSpacing = defaultValues.Y;

            if (raisePropChanged)
            {
                this.RaisePropertyChanged("GenerateHorizontal");
                this.RaisePropertyChanged("GenerateVertical");
                this.RaisePropertyChanged("VerticalSpacing");
                this.RaisePropertyChanged("HorizontalSpacing");
                this.RaisePropertyChanged("VerticalStart");
                this.RaisePropertyChanged("HorizontalStart");
            }
        }

        private void ValidateProperty([CallerMemberName] string propertyName = null)
        {
            // Parsing uses the geometry-dimension formatter; any exception it throws is swallowed
            // and leaves values null, which is reported as a format error just like empty or blank
            // text.
            if (propertyName == "HorizontalSpacing" || propertyName == "VerticalSpacing")
            {
                var value = propertyName == "HorizontalSpacing" ? this.HorizontalSpacing : this.VerticalSpacing;
                IList<double> values = null;

                Ignore.Exception<Exception>(() => values = this.parser.Parse(this.Project.Model.Units.GeometryDimension.UnitValueFormatter, value));

                IGridLineValidator validator = this.Services.Validators.GridLineValidator;

                if (string.IsNullOrWhiteSpace(value) || values == null)
                {
                    this.AddError(propertyName, Strings.StringInvalidSpacingValueFormat.Dot());
                    return;
                }

                // Every parsed spacing, including each repeated one, must pass
                // IsNonFirstElementSpacingValid; a failing value adds the range error with the
                // validator's minimum and maximum.
                if (values.Any(item => !validator.IsNonFirstElementSpacingValid(item)))
                {
                    this.AddError(propertyName, Strings.StringValueShallBeBetweenAAndB.FormatText(validator.MinSpacing, validator.MaxSpacing).FormatText());
                    return;
                }

                // Reached only when parsing succeeded and every value is in range.
                this.RemoveError(propertyName);
            }
        }

        private void MyExecuteCloseCommand(object parameter)
        {
            this.View.Close();
        }

        private bool MyCanExecuteGenerateCommand(object parameter)
        {
            // Always true, so the command stays enabled and all checks happen when it executes.
            return true;
        }

        private void MyExecuteGenerateCommand(object parameter)
        {
            // Controls are validated first, and any recorded error stops the command before
            // parsing.
            this.View.ValidateControls();

            if (this.HasErrors)
            {
                return;
            }

            var horizontalCoordinates = new List<double>();
            var verticalCoordinates = new List<double>();

            try
            {
                // Coordinates from the vertical spacing go into horizontalCoordinates, which is
                // later added as lines whose IsHorizontal is false; likewise the horizontal
                // spacing fills verticalCoordinates, which is added with IsHorizontal true.
                if (this.GenerateVertical)
                {
                    var verticalGridCoordinates = this.parser.GetGridCoordinates(this.VerticalStart, this.Project.Model.Units.GeometryDimension.UnitValueFormatter, this.VerticalSpacing);

                    // The limit error is raised only when new lines would actually be added; if
                    // every coordinate merges with an existing line, nothing is reported even when
                    // the model is already at the limit.
                    if (this.IsGridLinesAmountBoundaryExceeded(
                            verticalGridCoordinates,
                            false,
                            out int allowedAdditional,
                            out int uniqueNewLinesCount) && uniqueNewLinesCount > 0)
                    {
                        string errorMessage = string.Format("No. of vertical grid spacing should be less than or equal to {0}", allowedAdditional).Dot();

                        // When the model has no room left, the message gives the per-direction
                        // maximum instead of an allowed count of zero or less.
                        if (allowedAdditional <= 0)
                        {
                            errorMessage = string.Format("Max. number of grid lines ({0}) in model exceeded", this.matsLimits.GridLinesPerDirection).Dot();
                        }

                        this.AddError("VerticalSpacing", errorMessage);
                    }

                    // Any error recorded so far, including one from the other direction's check,
                    // keeps these coordinates out.
                    if (!this.HasErrors)
                    {
                        horizontalCoordinates.AddRange(verticalGridCoordinates);
                    }
                }

                if (this.GenerateHorizontal)
                {
                    var horizontalGridCoordinates = this.parser.GetGridCoordinates(this.HorizontalStart, this.Project.Model.Units.GeometryDimension.UnitValueFormatter, this.HorizontalSpacing);

                    if (this.IsGridLinesAmountBoundaryExceeded(
                            horizontalGridCoordinates,
                            true,
                            out int allowedAdditional,
                            out int uniqueNewLinesCount) && uniqueNewLinesCount > 0)
                    {
                        string errorMessage = string.Format("No. of horizontal grid spacing should be less than or equal to {0}", allowedAdditional).Dot();

                        if (allowedAdditional <= 0)
                        {
                            errorMessage = string.Format("Max. number of grid lines ({0}) in model exceeded", this.matsLimits.GridLinesPerDirection).Dot();
                        }

                        this.AddError("HorizontalSpacing", errorMessage);
                    }

                    if (!this.HasErrors)
                    {
                        verticalCoordinates.AddRange(horizontalGridCoordinates);
                    }
                }

                // Returns without touching the model when neither direction produced coordinates
                // or a limit error was recorded, so the dialog stays open showing the error.
                if ((verticalCoordinates.Any() == false && horizontalCoordinates.Any() == false) || this.HasErrors)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringCouldNotParseSpacing.Dot(), ex, new OperationSourceInfo(Strings.StringGridGenerator));
                return;
            }

            try
            {
                // All removals and additions form one composite undo step; on failure Undo rolls
                // it back, and the finally block completes the composite action on every path.
                this.UndoManager.BeginCompositeMementoAction();

                // Existing lines are removed before the new ones are added, so new coordinates are
                // not merged into lines about to be deleted; only the directions being generated
                // are cleared.
                if (this.RemoveExistingGridLines)
                {
                    if (this.GenerateHorizontal)
                    {
                        this.RemoveGridLines(true);
                    }

                    if (this.GenerateVertical)
                    {
                        this.RemoveGridLines(false);
                    }
                }

                // verticalCoordinates, filled from the horizontal spacing, becomes lines with
                // IsHorizontal true, and horizontalCoordinates becomes lines with IsHorizontal
                // false.
                this.AddGridLines(verticalCoordinates, true);
                this.AddGridLines(horizontalCoordinates, false);

                // Spacing is reapplied for both directions, then the snapping cache and the view
                // are refreshed; the dialog closes only if all of this succeeded.
                MatsGridHelper.ReApplySpacing(this.Project.Model, true);
                MatsGridHelper.ReApplySpacing(this.Project.Model, false);

                this.Services.SnappingCache.UpdateSnappingCache(this.Services.ProjectContext);
                this.Services.Renderer.RedrawAll(false, false);

                this.View.Close();
            }
            catch (Exception ex)
            {
                this.UndoManager.Undo(false);
                this.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringCouldNotParseSpacing.Dot(), ex, new OperationSourceInfo(Strings.StringGridGenerator));
            }
            finally
            {
                this.UndoManager.CompleteCompositeMementoAction();
            }
        }

        private bool IsGridLinesAmountBoundaryExceeded(IList<double> newLines, bool horizontal, out int allowedAdditionalCount, out int uniqueNewLinesCount)
        {
            // Example with a limit of 10 per direction, 6 existing lines and a start outside the
            // merging zone of all of them: allowedAdditionalCount is 10 - (6 + 1) = 3, where the
            // extra one reserves the start line. Five new coordinates of which 4 lie away from
            // existing lines give 6 + 4 = 10, which is not over the limit, while 5 unique ones
            // would be.
            var mergingZone = this.Services.SettingsManager.MergingZone;
            var start = horizontal ? this.HorizontalStart : this.VerticalStart;
            // With RemoveExistingGridLines set, the existing lines are ignored, so count is 0 and
            // every new coordinate counts as unique.
            var existingLines = this.RemoveExistingGridLines
                                    ? new List<GridLineModel>()
                                    : this.Project.Model.GridLines.Where(item => item.IsHorizontal == horizontal).ToList();
            var count = existingLines.Count;
            // A new coordinate counts as unique only when it is at least the merging zone away
            // from every existing line of that direction; here a distance strictly below the zone
            // is a match, while the start check below also accepts a distance equal to it.
            var uniqueNewLines = newLines.Where(newLine => !existingLines.Any(line => Math.Abs(line.Location - newLine) < mergingZone)).ToList();
            uniqueNewLinesCount = uniqueNewLines.Count;

            var containsStart = existingLines.Any(item => Math.Abs(item.Location - start) <= mergingZone);
            allowedAdditionalCount = (this.matsLimits.GridLinesPerDirection - (count + (containsStart ? 0 : 1)));

            return count + uniqueNewLinesCount > this.matsLimits.GridLinesPerDirection;
        }

        private void RemoveGridLines(bool horizontal)
        {
            var toRemove = this.Project.Model.GridLines.Where(item => item.IsHorizontal == horizontal).ToList();
            this.Project.Model.GridLines.Remove(toRemove);
        }

        private void AddGridLines(IList<double> coordinates, bool horizontal)
        {
            var tolerance = this.Services.SettingsManager.MergingZone;
            var current = horizontal ? this.Project.Model.ModelInfo.HorizontalLabelOrderAndType : this.Project.Model.ModelInfo.VerticalLabelOrderAndType;

            foreach (var coordinate in coordinates)
            {
                // Read again for each coordinate, so lines added earlier in this loop also take
                // part in merging and labelling.
                var gridLines = this.Project.Model.GridLines.Where(item => item.IsHorizontal == horizontal).ToList();

                // Coordinates within the merging tolerance, inclusive, of an existing line of the
                // same direction are skipped, so duplicates in the input add only one line.
                if (gridLines.Any(item => Math.Abs(item.Location - coordinate) <= tolerance) == false)
                {
                    var existingLines = gridLines.Where(item => !MatsGridHelper.IsLabelEmpty(item)).Select(item => item.Label).ToList();
                    // The new label follows the non-empty labels already present, using the label
                    // order and type stored in ModelInfo for this direction.
                    var label = AssignmentsHelper.GetNextGridLabel(existingLines, current);
                    var gridLine = new GridLineModel(coordinate, 0, horizontal, label);
                    // Inserted through PutAtRightPosition rather than appended, and the labels are
                    // reordered once after the loop.
                    MatsModelHelper.PutAtRightPosition(this.Services.ProjectContext.Model, gridLine, true);
                }
            }

            MatsGridHelper.ReorderLabels(this.Project.Model, horizontal);
        }
    }
}
