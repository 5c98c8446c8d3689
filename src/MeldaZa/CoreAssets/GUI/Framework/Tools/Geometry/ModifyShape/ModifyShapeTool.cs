/*
 * Editor tool for shapes. When Delete is released while shapes are shown, it deletes the selected
 * shapes; every other key goes to the selection base class. The removal, the snapping refresh and
 * the completion notice all run inside one composite undo action. The finally block always closes
 * that action, then clears the selection, cancels the tool and resets the working flag.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyShape
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using DesktopControls.ModelEditor;
	using MeldaZa.CoreAssets.Geometry.Data;
	using MeldaZa.CoreAssets.Geometry.Helpers;
	using MeldaZa.CoreAssets.Infrastructure.Data;
	using Localizer;
	using Model.Entities;
	using Model.Infrastructure;
	using Selection;

	/// <summary>
	/// Modify Shape tool.
	/// </summary>
	/// <seealso cref="MeldaZa.CoreAssets.GUI.Framework.Tools.Selection.SelectionToolBase" />
	/// <seealso cref="IModifyShapeTool" />
	public sealed class ModifyShapeTool : SelectionToolBase, INotifyPropertyChanged, IEditionToolData, IModifyShapeTool
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ModifyShapeTool"/> class.
		/// </summary>
		/// <param name="toolContext">The tool context.</param>
		public ModifyShapeTool(IToolContext toolContext)
			: base(toolContext)
		{
			Header = Strings.StringModifyShape;
			IconImage = ToolContext.ResourcesHelper.ImageFromResourceBitmap(SharedResources.Icons.Tools.ToolsIcons.ModifyShape);
			HelpId = HelpIdentifiers.ToolModifyShape;
		}

		#region Protected Methods

		/// <inheritdoc />
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Unexpected errors catch.")]
		protected override void OnEditorKeyUp(KeyEventArgs eventArgs)
		{
			// A null argument makes this condition false, so it goes to the base handler.
			if (eventArgs?.Key == Key.Delete && ModelEditorViewModel.AreShapesVisible)
			{
				List<ShapeDataModel> shapesToRemove = this.SelectedObjects.OfType<ShapeDataModel>().ToList();

				// With nothing selected it returns before the composite undo action is opened, so
				// no action is left to close.
				if (!shapesToRemove.Any())
				{
					return;
				}

				try
				{
					IsWorking = true;

					// group all it's possible removals
					this.UndoManager.BeginCompositeMementoAction();

					this.ToolOperationsHelper.RemoveShapes(shapesToRemove);
					// Runs after the removal so that snapping works from the changed model.
					this.UpdateStructuralModelSnappingPoints();
					this.OnModelEditionCompleted();
				}
				catch (ModelValidationException modelValidationException)
				{
					// Validation failures get their own handling, and no undo is asked for on this
					// path.
					this.HandleModelValidationException(modelValidationException);
				}
				catch (Exception ex)
				{
					this.ErrorsHandlingService.HandleUnexpectedException(ex, "{565D8F15-BE7D-4117-95B5-538C0CD4876C}", this.ToolInfo);
					// After an unexpected failure, the undo manager is asked to undo the deletion
					// attempt before the composite action is completed.
					this.UndoManager.Undo(false);
				}
				finally
				{
					this.UndoManager.CompleteCompositeMementoAction();
					this.ClearSelection();
					Cancel();
					IsWorking = false;
				}
			}
			else
			{
				base.OnEditorKeyUp(eventArgs);
			}
		}

		#endregion
	}
}
