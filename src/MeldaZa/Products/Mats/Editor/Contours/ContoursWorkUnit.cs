/*
 * Prepares the contour drawing for one selected tree item on a background worker and hands it to
 * the viewport. Drawing data comes from the solver results cache keyed by the drawing parameters,
 * and is computed through the solver interop and cached only on a miss. The viewport's editor
 * context receives the data and the analytical model, then the item's warnings, the title and the
 * redraw are updated on the application thread. Errors go to the log or the error handler, and the
 * editor busy text is cleared when the work returns.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;

namespace MeldaZa.Products.Mats.Editor.Contours {
sealed class ContoursWorkUnit : global::devDept.Eyeshot.WorkUnit {
	private readonly IViewModelServices services;
	private readonly MatsEditor editor;
	private readonly ISolverResultsService solverResults;
	private readonly ContourTreeItem treeItem;
	private readonly ContoursDrawingParameters parameters;
	/// <summary>
	/// When true, the viewport is updated even if it already holds this drawing data.
	/// </summary>
	private readonly bool force;
	private readonly IModelEditorViewport viewport;
	public ContoursWorkUnit( IViewModelServices services, MatsEditor editor, ISolverResultsService solverResults, ContourTreeItem treeItem, ContoursDrawingParameters parameters, bool force, IModelEditorViewport viewport ) {
		this.services = services;
		this.editor = editor;
		this.solverResults = solverResults;
		this.treeItem = treeItem;
		this.parameters = parameters;
		this.force = force;
		this.viewport = viewport;
	}
	protected sealed override void DoWork( BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs ) {
		// Created with a half-second delay and cancelled on each path before or instead of
		// updating the viewport.
		EditorBusyTextWithDelay busyText = new EditorBusyTextWithDelay( editor, Strings.StringPreparingContour.Dots(), TimeSpan.FromSeconds( 0.5 ) );
		try {
			SolverInterop interop = solverResults.Interop;
			ContoursDrawingData drawingData = solverResults.GetCachedContour( parameters )?.DrawingData;
			if( drawingData == null ) {
				drawingData = interop.DrawContours( solverResults.AnalyticalModel, solverResults.Input, solverResults.Input, solverResults.Results, parameters );
				solverResults.AddOrReplaceContour( new ContoursDataCacheItem( parameters ) { DrawingData = drawingData } );
			}
			// Skips the update when not forced and the viewport already holds this data, as after
			// a cache hit for the parameters already shown.
			if( !force && ( viewport.EditorContext.Contours.Data == drawingData ) ) {
				busyText.Cencel();
				return;
			}
			busyText.Cencel();
			viewport.EditorContext.Contours.Data = drawingData;
			viewport.EditorContext.Contours.AnalyticalModel = solverResults.AnalyticalModel;
			// The tree item's warnings, the title and the renderer are touched only on the
			// application thread. The warning list is replaced by the new data's messages and
			// shown only when there are any.
			LayoutHelper.BeginInvokeOnApplicationThread( delegate {
				try {
					if( drawingData != null ) {
						treeItem.AreWarningsVisible = drawingData.Warnings.Any();
						treeItem.Warnings.Clear();
						if( drawingData.Warnings.Any() ) {
							treeItem.Warnings.AddRange( drawingData.Warnings.Select( message => new MessageDataItem( message.Message ) ) );
						}
					}
					viewport.UpdateTitle();
					viewport.Renderer?.RedrawAll();
					viewport.Renderer?.Invalidate();
					base.DoWork( worker, doWorkEventArgs );
				} catch( InvalidOperationException ex ) {
					services.Logger.Log( LoggingLevel.Warning, ex );
				} catch( global::devDept.Eyeshot.EyeshotException ex ) {
					services.Logger.Log( LoggingLevel.Warning, ex );
				} catch( Exception ex ) {
					LayoutHelper.BeginInvokeOnApplicationThread(
						() => services.ErrorsHandler.HandleUnexpectedException( Strings.StringAnUnknownErrorOccrued.Dot(), ex, new OperationSourceInfo( Strings.StringContours ) ) );
				}
			} );
		} catch( Exception ex ) {
			busyText.Cencel();
			LayoutHelper.BeginInvokeOnApplicationThread(
				() => services.ErrorsHandler.HandleUnexpectedException( Strings.StringAnUnknownErrorOccrued.Dot(), ex, new OperationSourceInfo( Strings.StringContours ) ) );
		} finally {
			// Runs whether the work finished, returned early or failed.
			editor.BusyText = null;
		}
	}
}
}
