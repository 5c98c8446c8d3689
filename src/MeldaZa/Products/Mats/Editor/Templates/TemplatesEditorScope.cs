/*
 * Editor scope for templates. It exposes the template panel's view as its panel view and, on
 * activation, loads the active template viewport's engine into that panel before marking itself
 * active.
 */
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Templates
{
    internal sealed class TemplatesEditorScope : EditorScope, ITemplatesEditorScope
    {
        #region Private Fields

        private readonly IViewModelServices services;

        #endregion

        #region Constructors

        public TemplatesEditorScope(ITemplatesEditorPanelViewModel panel, IViewModelServices services, IProjectContext project)
            : base("Template", project)
        {
            this.services = services;
            this.Panel = panel;
        }

        #endregion

        #region Public Properties

        public ITemplatesEditorPanelViewModel Panel { get; }

        public override MeldaZa.Products.Mats.Views.API.Core.IView PanelView => this.Panel.View;

        public override bool IsPanelViewCreated => this.Panel.IsViewCreated;

        #endregion

        #region Public Method

        /// <summary>
        /// The base title is followed directly by the viewport's display id, with no separator
        /// between them. A null viewport leaves only "Template".
        /// </summary>
        public override string CreateTitle(IViewport viewport) => this.BaseTitle + viewport?.GetDisplayId();

        public override void Activate()
        {
            // The panel is reloaded only when the active viewport is a template editor viewport.
            // The scope is marked active in either case.
            if (this.services.Viewports.ActiveViewport is ITemplateEditorViewport viewport)
            {
                this.Panel.Load(viewport.Engine);
            }

            base.Activate();
        }

        #endregion
    }
}
