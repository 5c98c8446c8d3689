/*
 * Backs a status bar with four text slots laid out between separators, and formats the cursor
 * coordinates in the model's geometry units. The constructor fills Values in column order and then
 * numbers the entries through ApplyIndexes. Callers push positions through the
 * UpdateCurrentCoordinates overloads. The last raw position is cached, so
 * RefreshLastCurrentCoordinate can redraw it after the settings or units change.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.Products.Mats.Core.API;
using System;
using System.Windows;
using devDept.Geometry;

namespace MeldaZa.Products.Mats.Core.Application.Status
{
    public sealed class DefaultStatusBar : StatusBarDataBase
    {
        /// <summary>
        /// Both formatters are reused across calls, and each call resets their precision from the
        /// settings.
        /// </summary>
        private readonly IUnitValueFormatter floatingPointFormatter = new FixedFloatingPointUnitValueFormatter(4);
        private readonly IUnitValueFormatter footUnitValueFormatter = new FootUnitValueFormatter(32);
        private readonly IProjectContext projectContext;
        private readonly ISettingsManager settings;
        /// <summary>
        /// These stay null until the first numeric update. Clearing the display does not reset
        /// them, so a refresh can bring the text back.
        /// </summary>
        private double? lastCurrentX;
        private double? lastCurrentY;

        internal DefaultStatusBar(IProjectContext projectContext, ISettingsManager settings)
            : base("Auto,125,Auto,1*,Auto,200,Auto,250")
        {
            this.projectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));

            // Separator builds a new object on every access, so each of the four separators is
            // distinct and gets its own Index.
            Values.AddRange(
                StatusBarValue.Separator,
                DesignCode,
                StatusBarValue.Separator,
                SnappedCoordinates,
                StatusBarValue.Separator,
                Message,
                StatusBarValue.Separator,
                CurrentCoordinates);
            ApplyIndexes();
        }

        public StatusBarValue CurrentCoordinates { get; } = new StatusBarValue
        {
            HorizontalAlignment = HorizontalAlignment.Right
        };

        public StatusBarValue SnappedCoordinates { get; } = new StatusBarValue();

        public StatusBarValue DesignCode { get; } = new StatusBarValue();

        public StatusBarValue Message { get; } = new StatusBarValue();

        public void UpdateCurrentCoordinates(double x, double y)
        {
            // The position is cached before the settings check. If coordinates are hidden now and
            // shown later, a refresh can display this point.
            lastCurrentY = y;
            lastCurrentX = x;
            if (!settings.StatusBar.ShowCoordinates)
            {
                CurrentCoordinates.Value = string.Empty;
            }
            else
            {
                floatingPointFormatter.Precision = settings.StatusBar.FloatingPointPrecision;
                footUnitValueFormatter.Precision = settings.StatusBar.FootInchPrecision;

                // The comparison uses the exact runtime type, so only FootUnitValueFormatter
                // itself selects the foot formatter; any other type, subclasses included, gets the
                // fixed floating-point one.
                IUnitValueFormatter formatter =
                    projectContext.Model.Units.GeometryDimension.UnitValueFormatter.GetType() ==
                    typeof(FootUnitValueFormatter)
                        ? footUnitValueFormatter
                        : floatingPointFormatter;

                // The text has the form "X, Y symbol", with both values using the same formatter
                // and the selected unit's rounded symbol.
                CurrentCoordinates.Value = formatter.CreateDisplayValue(x) + ", " +
                                           formatter.CreateDisplayValue(y) + " " +
                                           projectContext.Model.Units.GeometryDimension.SelectedUnit.UnitSymbol
                                               .RoundFormattedSymbol;
            }
        }

        public void RefreshLastCurrentCoordinate()
        {
            // Before any numeric update, both cached values are null and the refresh does nothing.
            if (lastCurrentX != null && lastCurrentY != null)
            {
                UpdateCurrentCoordinates(lastCurrentX.Value, lastCurrentY.Value);
            }
        }

        public void ClearCurrentCoordinates()
        {
            CurrentCoordinates.Value = string.Empty;
        }

        public void UpdateCurrentCoordinates(Point2D point)
        {
            // A null point blanks the display but leaves the cached position unchanged.
            if (point == null)
            {
                CurrentCoordinates.Value = string.Empty;
            }
            else
            {
                UpdateCurrentCoordinates(point.X, point.Y);
            }
        }
    }
}
