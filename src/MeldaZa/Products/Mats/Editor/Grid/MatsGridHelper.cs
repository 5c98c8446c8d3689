using System;
using System.Linq;
using System.Collections.Generic;

using GeometryUtilities;

using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;

using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Core.API;

namespace MeldaZa.Products.Mats.Editor.Grid
{
	internal static class MatsGridHelper
	{
		#region public methods

		/// <summary>
		/// The default spacing is 3 m under SI and 10 ft under US customary, converted into the
		/// selected geometry unit. For example, 10 ft shown in inches gives 120. Any other unit
		/// system gives 0.
		/// </summary>
		public static double GetNewGridLineSpacing( IProjectContext projectContext )
		{
			double value = 0.0;
			LengthUnit pointUnit = LengthUnit.Foot;
			if( projectContext.Model.ModelInfo.UnitSystem == UnitSystem.SIMetric )
			{
				value = 3.0;
				pointUnit = LengthUnit.Meter;
			}
			else if( projectContext.Model.ModelInfo.UnitSystem == UnitSystem.USCustomary )
			{
				value = 10.0;
				pointUnit = LengthUnit.Foot;
			}

			var converter = new LengthConverter();
			return converter.Convert( pointUnit, (LengthUnit) projectContext.Model.Units.GeometryDimension.SelectedUnit.UnitCode, value );
		}

		public static bool IsLabelEmpty( this GridLineModel gridLine )
		{
			if( gridLine is null )
				throw new ArgumentNullException( "gridLine" );

			// A label counts as empty when it is null, whitespace, or "-" once trimmed.
			if( string.IsNullOrWhiteSpace( gridLine.Label ) == false )
				return string.Equals( gridLine.Label?.Trim(), "-" );

			return true;
		}

		public static List<string> GetLabels( this IEnumerable<GridLineModel> gridLines )
		{
			return gridLines.Where( item => !item.IsLabelEmpty() ).Select( item => item.Label ).ToList();
		}

		/// <summary>
		/// Copies the lines of one direction to the other. With merge, copies that fall on an
		/// existing line there are dropped; without merge, the existing lines are removed first.
		/// Copies that had a label get a fresh, non-duplicate label.
		/// </summary>
		public static void CopyToOtherDirection( MatsModel model, bool horizontal, bool merge )
		{
			//get copies of current gridlines
			var gridLines = model.GridLines
				.Where( item => item.IsHorizontal == horizontal )
				.OrderBy( item => item.Location )
				.Select( line => (GridLineModel) line.ModelCopy() )
				.ToList();

			//clear labels from other gridlines
			var horizontalGridLines = gridLines.Where( item => !item.IsLabelEmpty() ).ToList();

			//new gridlines will have opposite orientations
			gridLines.ForEach( item => item.IsHorizontal = !horizontal );

			//labels of new gridlines are to be empty initially
			horizontalGridLines.ForEach( item => item.Label = null );

			//merge or remove
			var otherOrientation = model.GridLines.Where( item => item.IsHorizontal != horizontal ).ToList();
			// The loop runs backwards so that RemoveAt does not shift the indexes still to be
			// checked.
			if( merge == true )
			{
				for( int index = gridLines.Count - 1; index >= 0; index-- )
				{
					//if another gridline with the same location exist remove from gridlines
					if( otherOrientation.Any( line => Tolerance.AreEqualCoarse( line.Location, gridLines[index].Location ) ) )
						gridLines.RemoveAt( index );
				}
			}
			else
			{
				model.GridLines.Remove( otherOrientation, null );
			}

			//get old labels, we need them to calculate labels of new gridlines
			var allLabels = GetLabels( 
				model.GridLines.Where( item => 
					item.IsHorizontal == (!horizontal) 
				)
			);

			//new gridlines will have new orientations, we need to change their labels to avoid duplications
			//as we know they will have neighbors in the opposit orientations
			var newGridLines = horizontal ? model.ModelInfo.VerticalLabelOrderAndType : model.ModelInfo.HorizontalLabelOrderAndType;
			foreach( var currentGridLine in horizontalGridLines )
			{
				// Each new label is added to the list at once, so the next call cannot hand out
				// the same label again.
				currentGridLine.Label = AssignmentsHelper.GetNextGridLabel( allLabels, newGridLines );

				if( !currentGridLine.IsLabelEmpty() )
					allLabels.Add( currentGridLine.Label );
			}

			//add new gridlines to model
			//we added it bu putAtRightPosition to make sure it will be placed at the right place
			model.GridLines.SuspendNotifications();
			foreach( var gridLine in gridLines )
			{
				MatsModelHelper.PutAtRightPosition( model, gridLine, true );
			}
			// Labels are renumbered by location while notifications are still suspended, so
			// listeners see only the final state.
			ReorderLabels( model, !horizontal );

			model.GridLines.ResumeNotifications();
		}

		/// <summary>
		/// Relabels the labeled lines of one direction in location order, reversed for descending
		/// orders. Lines with empty labels are skipped and keep no label.
		/// </summary>
		public static void ReorderLabels( MatsModel model, bool horizontal )
		{
			//sort gridlines based on their location
			var labelOrder = horizontal ? model.ModelInfo.HorizontalLabelOrderAndType : model.ModelInfo.VerticalLabelOrderAndType;
			var gridLines = model.GridLines
				.Where(
				item =>
					item.IsHorizontal == horizontal &&
					!item.IsLabelEmpty() )
				.OrderBy( item => item.Location )
				.ToList<GridLineModel>();

			//reverse the list if its descending order
			if(
				labelOrder == LabelOrderAndType.NumericalDescending
				|| labelOrder == LabelOrderAndType.LetterDescending )
			{
				gridLines.Reverse();
			}

			//every label to null to consider them as empty
			gridLines.ForEach( item => item.Label = null );

			//assign labesl
			List<string> labels = new List<string>();
			foreach( var item in gridLines )
			{
				item.Label = AssignmentsHelper.GetNextGridLabel( labels, labelOrder );

				if( !item.IsLabelEmpty() )
					labels.Add( item.Label );
			}
		}

		/// <summary>
		/// Moves the line and every line after it in location order by the same delta, so the gaps
		/// before the line stay fixed. For example, with spacing going from 5 to 7, each following
		/// line moves by +2.
		/// </summary>
		public static void HandleSpacingChange( MatsModel model, GridLineModel gridLine, double oldValue, double newValue )
		{
			double change = newValue - oldValue;

			var gridLines = model.GridLines
				.Where( item => item.IsHorizontal == gridLine.IsHorizontal )
				.OrderBy( item => item.Location )
				.ToList<GridLineModel>();

			int index = gridLines.IndexOf( gridLine );

			// A line that is not in the model's lines of its own direction is ignored.
			if( index < 0 )
				return;

			for( int i = index; i < gridLines.Count; i++ )
			{
				var currentGridLine = gridLines[i];
				currentGridLine.Location += change;
			}

			ReApplySpacing( model, gridLine.IsHorizontal );
		}

		public static void ReApplySpacing( this MatsModel model, bool horizontal )
		{
			var gridLines = model.GridLines
				.Where( item => item.IsHorizontal == horizontal )
				.OrderBy( item => item.Location )
				.ToList<GridLineModel>();

			//based on locations we can recalculate spacing
			for( int i = 1; i < gridLines.Count; i++ )
			{
				var prev = gridLines[i - 1];
				var curr = gridLines[i];
				// Each spacing is the distance to the previous line, rounded to 3 decimals. For
				// example, locations 2.5 and 7.1234 give 4.623.
				curr.Spacing = Math.Round(curr.Location - prev.Location, 3);
			}

			//update first gripline spacing with new location;
			if( gridLines.Any() )
				gridLines.First().Spacing = gridLines.First().Location;
		}

		/// <summary>
		/// Removes the lines as one undoable step and reports whether anything was removed. Every
		/// line is treated as having the direction of the first one.
		/// </summary>
		public static bool RemoveGridLines( IEditorContext editorContext, IMessageBus messageBus, IList<GridLineModel> gridLines )
		{
			if( !gridLines.Any() )
				return false;

			//disable refreshing of selection while deleting
			editorContext.Selection.Grid.DisableLastSelectionRefresh = true;

			bool horizontal = gridLines.First().IsHorizontal;
			UndoAction.Run( editorContext.UndoManager, () =>
			{
				//clear last selection and remove items
				editorContext.Selection.Grid.ClearLastSelection( horizontal );
				editorContext.ProjectContext.Model.GridLines.RemoveItems( gridLines );

				//reapply spaceing
				ReApplySpacing( editorContext.ProjectContext.Model, horizontal );
			} );

			editorContext.Selection.Grid.DisableLastSelectionRefresh = false;

			//clear seleciton and notify
			editorContext.Selection.Grid.ClearAll();
			// An empty list is sent so that listeners clear their grid selection.
			messageBus.NotifyGridSelectionChanged( new List<GridLineModel>() );

			return true;
		}

		#endregion //public methods
	}
}
