using System;
using System.ComponentModel;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Editor.Core.UI
{
    /// <summary>
    /// The main window's left column: the tool bar and panel of the active editor scope.
    /// </summary>
    internal interface IEditorLeftPanelViewModel : IViewModel<IEditorLeftPanelView>
    {
        /// <summary>
        /// The panel view of the active scope, or null.
        /// </summary>
        IView Content { get; }

        /// <summary>
        /// The tool bar view of the active scope, or null (scopes without one have their tools in the panel).
        /// </summary>
        IView ToolBar { get; }

        bool IsContentVisible { get; }
    }

    /// <summary>
    /// The view of the left column.
    /// </summary>
    public interface IEditorLeftPanelView : IView
    {
    }

    /// <summary>
    /// Follows the active scope and shows its tool bar and panel; the column is hidden while no scope has a panel.
    /// </summary>
    internal sealed class EditorLeftPanelViewModel : MatsViewModelBase<IEditorLeftPanelView>, IEditorLeftPanelViewModel
    {
        private readonly IEditorScopesManager scopes;

        public EditorLeftPanelViewModel(Lazy<IEditorLeftPanelView> view, IViewModelServices services, IEditorScopesManager scopes)
            : base(view, services)
        {
            this.scopes = scopes ?? throw new ArgumentNullException(nameof(scopes));
            this.scopes.PropertyChanged += this.ScopesPropertyChanged;
        }

        public IView Content => this.scopes.ActiveScope?.PanelView;

        public IView ToolBar => this.scopes.ActiveScope?.ToolBarView;

        public bool IsContentVisible => this.Content != null;

        private void ScopesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(IEditorScopesManager.ActiveScope))
            {
                this.RaisePropertyChanged(nameof(this.ToolBar));
                this.RaisePropertyChanged(nameof(this.Content));
                this.RaisePropertyChanged(nameof(this.IsContentVisible));
            }
        }
    }
}
