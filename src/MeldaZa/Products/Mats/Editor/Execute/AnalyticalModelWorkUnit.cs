/*
 * Builds the analytical model on a BackgroundWorker thread and then shows the result in the
 * execute panel. DoWork runs the calculator with a cancellation token tied to the worker's state
 * and sends every UI change to the application thread. On failure it reports the error, calls
 * onFail and records the failure in exceptionOccurred. WorkCompleted then reads the calculator's
 * current model to fill the panel's statistics and, if asked to, redraws the viewports that are in
 * the execute scope. Both methods use the calculator held by the panel's services, so
 * WorkCompleted reads whatever model Calculate left there.
 */
namespace MeldaZa.Products.Mats.Editor.Execute
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;

    using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;

    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
    using MeldaZa.CoreAssets.GUI.Framework.Tools;
    using MeldaZa.CoreAssets.Infrastructure;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.CoreAssets.Logger;
    using MeldaZa.CoreAssets.Units.Formatters;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Viewports;
    using MeldaZa.Products.Mats.Viewports.API;

    using devDept.Eyeshot;

    internal sealed class AnalyticalModelWorkUnit : WorkUnit
    {
        private readonly ExecuteEditorPanelViewModel panel;
        private readonly bool redraw;
        private readonly MatsEditor editor;
        /// <summary>
        /// Created once per work unit; its Func is bound only when DoWork starts, so that the token
        /// can ask the worker whether cancellation was requested.
        /// </summary>
        private readonly DelegateCanellationToken cancellationToken = new DelegateCanellationToken();
        private readonly Action onFail;
        /// <summary>
        /// Optional; after a successful run it receives the newly calculated model, and it is
        /// skipped when the calculator holds no model.
        /// </summary>
        private readonly Action<AnalyticalModel> solveAction;

        /// <summary>
        /// Set on the worker thread in every catch before DoWork returns, so WorkCompleted can tell
        /// a failed run from one that simply produced no model and leave the failure's statistics
        /// as they are.
        /// </summary>
        private bool exceptionOccurred;

        public AnalyticalModelWorkUnit(ExecuteEditorPanelViewModel panel, bool redraw, MatsEditor editor, Action onFail, Action<AnalyticalModel> solveAction = null)
        {
            this.panel = panel;
            this.redraw = redraw;
            this.editor = editor;
            this.onFail = onFail;
            this.solveAction = solveAction;
        }

        protected override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            this.editor.BusyText = "Generating mesh...";

            // Bind the token for it to be able to use the states of the BackgroundWorker as
            // a delegate
            this.cancellationToken.Func = () => this.Cancelled(worker, doWorkEventArgs);

            try
            {
                // Runs on the worker thread; failures come back as exceptions, which the catch
                // blocks below sort with the most specific first.
                this.panel.Services.AnalyticalModelCalculator.Calculate(this.cancellationToken);
                // UI state is only touched inside BeginInvokeOnApplicationThread, which queues the
                // work on the application thread instead of running it on the worker.
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                    {
                        this.panel.Services.GuiController.BlockEntireUI = false;

                        if (this.panel.Services.AnalyticalModelCalculator.AnalyticalModel != null)
                        {
                            this.solveAction?.Invoke(this.panel.Services.AnalyticalModelCalculator.AnalyticalModel);
                        }
                    });
            }
            catch (AnalyticalModelException ex)
            {
                this.exceptionOccurred = true;
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    this.panel.Services.Logger.Log(LoggingLevel.Warning, ex);

                    this.panel.ResetStatistics();
                    // After the statistics are reset, the element count shows the supported
                    // maximum with a leading '>', for example '>N', where N is
                    // AnalyticalModel.MaxSupportedNumberOfElements.
                    this.panel.NumberOfElements = $">{AnalyticalModel.MaxSupportedNumberOfElements}";

                    this.panel.Services.DialogService.Show(this.panel.Services.WindowLocator.GetActiveWindow(), ex.Message, MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);

                    this.panel.Services.AnalyticalModelCalculator.VerifyIsCurrent();
                    this.onFail.Invoke();

                    this.panel.Services.GuiController.BlockEntireUI = false;
                });
            }
            catch (OperationCanceledException)
            {
                // A cancelled run unblocks the UI and calls onFail the same way a failure does,
                // but it logs nothing and shows no dialog.
                this.exceptionOccurred = true;
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    this.panel.Services.GuiController.BlockEntireUI = false;
                    this.panel.Services.AnalyticalModelCalculator.VerifyIsCurrent();
                    this.onFail.Invoke();
                });
            }
            catch (Exception ex)
            {
                this.exceptionOccurred = true;
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    // An unexpected error resets the statistics, unblocks the UI and calls onFail,
                    // and only then passes the exception to the errors handler with Execute as its
                    // source.
                    this.panel.ResetStatistics();

                    this.panel.Services.GuiController.BlockEntireUI = false;
                    this.panel.Services.AnalyticalModelCalculator.VerifyIsCurrent();
                    this.onFail.Invoke();

                    this.panel.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), ex, new OperationSourceInfo(Strings.StringExecute));
                });
            }
            finally
            {
                // Clears the busy text on every path, including the failure paths, before the base
                // work runs.
                this.editor.BusyText = null;
            }

            // Reached whatever the calculation's outcome, because every exception is caught above.
            base.DoWork(worker, doWorkEventArgs);
        }

        protected override void WorkCompleted(devDept.Eyeshot.Environment environment)
        {
            base.WorkCompleted(environment);
            // Read back from the shared calculator rather than passed on from DoWork.
            AnalyticalModel analyticalModel = this.panel.Services.AnalyticalModelCalculator.AnalyticalModel;

            if (analyticalModel != null)
            {
                // All three sizes are formatted with the structure-dimension unit formatter; a
                // missing value shows the 'none' text instead.
                IUnitValueFormatter formatter = this.panel.Project.Model.Units.StructureDimensionAttributeSet.UnitValueFormatter;

                // The invariant culture keeps the count free of culture-specific formatting.
                this.panel.NumberOfElements = analyticalModel.NumberOfElements.ToString(CultureInfo.InvariantCulture);
                this.panel.MinElementSize = analyticalModel.MinElementSize.HasValue
                                                ? formatter.CreateDisplayValue(analyticalModel.MinElementSize.Value)
                                                : Strings.StringHyphenNoneHyphen;
                this.panel.MaxElementSize = analyticalModel.MaxElementSize.HasValue
                                                ? formatter.CreateDisplayValue(analyticalModel.MaxElementSize.Value)
                                                : Strings.StringHyphenNoneHyphen;
                this.panel.MaxAspectRatio = analyticalModel.MaxAspectRatio.HasValue
                                                ? formatter.CreateDisplayValue(analyticalModel.MaxAspectRatio.Value)
                                                : Strings.StringHyphenNoneHyphen;
            }
            else if (!this.exceptionOccurred)
            {
                this.panel.ResetStatistics();
            }

            if (this.redraw)
            {
                this.panel.Services.Viewports.Viewports.ForEachItem(viewport =>
                {
                    if (viewport is IModelEditorViewport view)
                    {
                        // An exact type comparison, so scopes derived from ExecuteEditorScope are
                        // not redrawn; a viewport with no scope settings or no active scope
                        // compares as null and is skipped.
                        if (view.ScopeSettings?.ActiveScope?.GetType() == typeof(ExecuteEditorScope))
                        {
                            view.Renderer.RedrawAll(true, false);
                            view.Host.DiplayMode = ViewportDisplayMode.Regular;
                        }
                    }
                });
            }
        }
    }
}
