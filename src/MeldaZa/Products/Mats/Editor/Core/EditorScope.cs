/*
 * Base for editor scopes that pair a side panel with a project and track two states: whether the
 * scope is active and whether selection mode is on. Each state raises a change notification only
 * when its value actually changes. Subclasses supply the panel view and override the virtual
 * hooks. ExpandItems and CollapseItems call their hook first and then walk the panel's visual tree
 * for tree views and expanders; that walk finds nothing while the panel view is not created.
 * Activation and the default title are virtual so derived scopes can replace them.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Views.API.Core;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace MeldaZa.Products.Mats.Editor.Core
{
    internal abstract class EditorScope : NotifyPropertyChangedObjectBase, IEditorScope
    {
        #region Private Fields

        private bool isSelectionModeEnabled = false;
        private bool canEnterSelectionMode = true;
        private bool canLeaveSelectionMode = true;
        private bool isActive = false;

        #endregion

        #region Constructors

        protected EditorScope(string baseTitle, IProjectContext project)
        {
            this.BaseTitle = baseTitle;
            this.Project = project;
        }

        #endregion

        #region Public Properties

        public virtual bool AffectsCurrentDisplay { get; } = true;

        public string BaseTitle { get; }

        public virtual IEditorPanelViewModel PanelViewModel { get; }

        public IProjectContext Project { get; }

        public bool IsSelectionModeEnabled
        {
            get => this.isSelectionModeEnabled;
            set
            {
                if (this.isSelectionModeEnabled != value)
                {
                    this.isSelectionModeEnabled = value;
                    // The subclass hook runs before PropertyChanged is raised, so listeners of the
                    // notification see any state the hook has already updated.
                    this.OnSelectionModeChanged();
                    this.RaisePropertyChanged(nameof(this.IsSelectionModeEnabled));
                }
            }
        }

        /// <summary>
        /// Derived from both flags and has no setter of its own, so the setters of
        /// CanEnterSelectionMode and CanLeaveSelectionMode also raise a change for this property.
        /// </summary>
        public bool CanToggleSelectionMode => this.CanLeaveSelectionMode && this.CanEnterSelectionMode;

        public bool CanEnterSelectionMode
        {
            get => this.canEnterSelectionMode;
            protected set
            {
                if (this.canEnterSelectionMode != value)
                {
                    this.canEnterSelectionMode = value;
                    this.RaisePropertyChanged(nameof(this.CanEnterSelectionMode));
                    this.RaisePropertyChanged(nameof(this.CanToggleSelectionMode));
                }
            }
        }

        public bool CanLeaveSelectionMode
        {
            get => this.canLeaveSelectionMode;
            protected set
            {
                if (this.canLeaveSelectionMode != value)
                {
                    this.canLeaveSelectionMode = value;
                    this.RaisePropertyChanged(nameof(this.CanLeaveSelectionMode));
                    this.RaisePropertyChanged(nameof(this.CanToggleSelectionMode));
                }
            }
        }

        public bool IsActive
        {
            get => this.isActive;
            // Only Activate and Deactivate change this, through their virtual defaults.
            private set
            {
                if (this.isActive != value)
                {
                    this.isActive = value;
                    this.RaisePropertyChanged(nameof(this.IsActive));
                }
            }
        }

        public abstract IView PanelView { get; }

        public abstract bool IsPanelViewCreated { get; }

        public virtual IView ToolBarView { get; }

        #endregion

        #region Public Methods

        public void ExpandItems()
        {
            // The hook runs before the visual tree is touched. When the panel view is not created,
            // both lists below are empty and only the hook has any effect.
            this.OnExpandItems();

            // Expand all the items in the panel.
            var trees = this.GetTrees();
            trees.ForEach(item => item.ExpandAll());

            // Open expanders in the panel.
            var expanders = this.GetExpanders();
            expanders.ForEach(item => item.IsExpanded = true);
        }

        /// <summary>
        /// By default, resetting the expanders opens everything, the same as ExpandItems.
        /// </summary>
        public virtual void ResetExpanders() => this.ExpandItems();

        public void CollapseItems()
        {
            this.OnCollapseItems();

            // Collapse all the items in the panel.
            var trees = this.GetTrees();
            trees.ForEach(item => item.CollapseAll());

            // Close expanders in the panel.
            var expanders = this.GetExpanders();
            expanders.ForEach(item => item.IsExpanded = false);
        }

        public virtual string CreateTitle(IViewport viewport)
        {
            if (viewport is IModelEditorViewport editorViewport)
            {
                // Finds the load case whose Case equals the viewport's current point-load colour
                // filter. With no match, loadCase is null and the text between the colon and the
                // closing parenthesis is empty.
                var loadCase = this.Project.Model.LoadCaseDefinitions.FirstOrDefault(item => string.Equals(item.Case, editorViewport.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter));
                return Strings.StringModelView + " (" + Strings.StringLoadCase_CAMEL + ": " + loadCase?.DisplayValue + ") " + viewport.GetDisplayId();
            }
            else
            {
                return Strings.StringModelView + " " + viewport.GetDisplayId();
            }
        }

        public virtual void Activate() => this.IsActive = true;

        public virtual void Deactivate() => this.IsActive = false;

        public virtual bool CanActivate() => true;

        public virtual bool CanDeactivate() => true;

        #endregion

        #region Protected Methods

        protected virtual void OnSelectionModeChanged()
        {
        }

        protected virtual void OnExpandItems()
        {
        }

        protected virtual void OnCollapseItems()
        {
        }

        protected List<RadExpander> GetExpanders()
        {
            // Returns a new list on each call. When the view is created, the panel view is cast to
            // a WPF DependencyObject and all its RadExpander descendants are gathered. Otherwise
            // the list is empty, so callers can iterate without checking.
            return this.IsPanelViewCreated ?
                    ((System.Windows.DependencyObject)this.PanelView).ChildrenOfType<RadExpander>().ToList() :
                        new List<RadExpander>();
        }

        protected List<RadTreeView> GetTrees()
        {
            // Same pattern as GetExpanders, gathering RadTreeView descendants instead.
            return this.IsPanelViewCreated ?
                    ((System.Windows.DependencyObject)this.PanelView).ChildrenOfType<RadTreeView>().ToList() :
                        new List<RadTreeView>();
        }

        #endregion
    }
}
