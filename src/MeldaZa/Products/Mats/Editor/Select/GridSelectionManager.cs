/*
 * Tracks a selection of grid lines and, after every change, recomputes whether the selection is
 * all horizontal, all vertical, in one direction or covers the whole grid. It also remembers the
 * most recent all-horizontal and all-vertical selections so either can be reselected later. The
 * constructor subscribes to SelectionAdded, and that handler copies the current selection into the
 * list for its direction. It skips the copy while DisableLastSelectionRefresh is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Editor.Select
{
    public sealed class GridSelectionManager : ObjectsSelectionManager<GridLineModel>
    {
        private readonly IProjectContext project;
        /// <summary>
        /// One remembered selection per direction, each replaced as a whole, so the other
        /// direction's list survives a new selection.
        /// </summary>
        private readonly List<GridLineModel> lastSelectedHorizontalGridLinesList = new List<GridLineModel>();
        private readonly List<GridLineModel> lastSelectedVerticalGridLinesList = new List<GridLineModel>();

        internal GridSelectionManager(IProjectContext project)
        {
            this.project = project;
            SelectionAdded += GridSelectionSelectionAdded;
        }

        public bool DisableLastSelectionRefresh { get; set; }

        public bool IsInOneDirection { get; private set; }

        public bool IsVertical { get; private set; }

        public bool IsHorizontal { get; private set; }

        public bool AllSelected { get; private set; }

        protected override void OnChanged()
        {
            // The flags are reset first, so an empty selection leaves all four false.
            IsInOneDirection = false;
            IsHorizontal = false;
            IsVertical = false;
            AllSelected = false;
            if (Any)
            {
                // Each flag starts true and is ANDed per line: two horizontal lines and one
                // vertical line give IsInOneDirection, IsHorizontal and IsVertical all false.
                IsInOneDirection = true;
                IsVertical = true;
                IsHorizontal = true;
                var line = SelectedObjects.First();
                foreach (var item in SelectedObjects)
                {
                    if (line.IsHorizontal != item.IsHorizontal)
                        IsInOneDirection = false;
                    IsHorizontal = IsHorizontal && item.IsHorizontal;
                    IsVertical = IsVertical && item.IsHorizontal == false;
                }

                // Only counts are compared, so this holds when every grid line in the project's
                // model is selected and the selected lines come from that collection.
                AllSelected = SelectedObjects.Count == project.Model.GridLines.Count;
            }

            base.OnChanged();
        }

        /// <summary>
        /// Forgets the remembered selection for one direction only.
        /// </summary>
        public void ClearLastSelection(bool horizontal)
        {
            if (horizontal)
                lastSelectedHorizontalGridLinesList.Clear();
            else
                lastSelectedVerticalGridLinesList.Clear();
        }

        public void RestoreLastSelection(bool horizontal)
        {
            // The current selection is cleared first, so the result is exactly the remembered
            // lines for that direction, or nothing if its list is empty.
            ClearSelectedObjects();
            AddSelected(horizontal ? lastSelectedHorizontalGridLinesList : lastSelectedVerticalGridLinesList);
        }

        private void GridSelectionSelectionAdded(object sender, EventArgs e)
        {
            UpdateLasSelectedLines();
        }

        private void UpdateLasSelectedLines()
        {
            // A mixed selection matches neither branch below, so both remembered lists keep their
            // previous contents.
            if (!Any || DisableLastSelectionRefresh)
                return;
            if (SelectedObjects.All(item => item.IsHorizontal))
            {
                lastSelectedHorizontalGridLinesList.Clear();
                lastSelectedHorizontalGridLinesList.AddRange(SelectedObjects);
            }
            else if (SelectedObjects.All(item => !item.IsHorizontal))
            {
                lastSelectedVerticalGridLinesList.Clear();
                lastSelectedVerticalGridLinesList.AddRange(SelectedObjects);
            }
        }
    }
}
