/*
 * Checks the template editor's soil, column and pile parameter sections against a template engine
 * built from the octagonal template in US customary units under ACI 318-14. The sections use the
 * partial class's shared services, and the soil sections also find the project through a recorded
 * viewports manager whose active viewport is a template editor. Each section's Load takes the
 * engine; after that, edits made in the section land in the engine's selected definitions.
 */
using System.Collections.Specialized;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Editor.Templates;
using MeldaZa.Products.Mats.Viewports.API;
using ModelSupport;
using OctagonalTemplates;
using Xunit;

namespace Program.Tests.ViewModels
{
    /// <summary>The template editor's parameter sections, with the panels' services and a template editor as the active viewport.</summary>
    public partial class DefinitionPanelsTests
    {
        [Fact]
        public void SoilSectionsEditTheirOwnSoilOfTheTemplate()
        {
            var engine = TemplateEngineFactory.Create(OctagonalTemplateFactory.CreateOctagonalTemplate(), null, UnitSystem.USCustomary, DesignCodeId.ACI31814, null);
            var viewport = new ServiceRecorder<ITemplateEditorViewport>();
            // Keyed by the CLR name of the Project getter, so the viewport answers its Project
            // property with the test project.
            viewport.Values["get_Project"] = Project;
            var viewports = new ServiceRecorder<IViewportsManager>();
            // Likewise keyed by getter name, so the manager's ActiveViewport is the template
            // editor viewport above.
            viewports.Values["get_ActiveViewport"] = viewport.Object;
            services.Viewports = viewports.Object;
            // Two sections over the same engine, differing only in the soil definition source each
            // one edits.
            var pileBase = new SoilParametersEditorViewModel(new ServiceRecorder<ISoilParametersEditorView>().Object, services, SoilDefinitionSource.SoilAtPileBase);
            var soil = new SoilParametersEditorViewModel(new ServiceRecorder<ISoilParametersEditorView>().Object, services, SoilDefinitionSource.Soil);
            pileBase.Load(engine);
            soil.Load(engine);

            pileBase.SubgradeModulus = 80;
            soil.AllowablePressure = 10;

            // The pile-base section wrote into Soil2, the engine's soil at pile base, and the soil
            // section wrote into Soil1, so neither edit reached the other's definition.
            Assert.Equal(("Soil2", 80.0), (engine.Model.SelectedSoilAtPileBaseDefinition.Label, engine.Model.SelectedSoilAtPileBaseDefinition.SubgradeModulus));
            Assert.Equal(("Soil1", 10.0), (engine.Model.SelectedSoilDefinition.Label, engine.Model.SelectedSoilDefinition.AllowablePressure));
        }

        /// <summary>On Windows a combo box whose list is cleared writes null into its selected item: Load clears the list under the new template, which keeps its definitions.</summary>
        [Fact]
        public void ColumnAndPileSectionsKeepTheTemplatesDefinitionsWhileTheirListsAreRefilled()
        {
            var engine = TemplateEngineFactory.Create(OctagonalTemplateFactory.CreateOctagonalTemplate(), null, UnitSystem.USCustomary, DesignCodeId.ACI31814, null);
            // Captured before Load, to compare with what the sections hold afterward.
            var (column, pile) = (engine.Model.SelectedColumnDefinition, engine.Model.SelectedPileDefinition);
            // A viewports manager with no configured answers is enough for the column and pile
            // sections.
            services.Viewports = new ServiceRecorder<IViewportsManager>().Object;
            var columns = new ColumnParametersEditorViewModel(new ServiceRecorder<IColumnParametersEditorView>().Object, services);
            var piles = new PileParametersEditorViewModel(new ServiceRecorder<IPileParametersEditorView>().Object, services);
            // Does what a Windows combo box does: a Reset of the list sets the selection to null.
            // The handlers are subscribed before Load, so they run while Load clears the list.
            columns.Definitions.CollectionChanged += (s, e) => { if (e.Action == NotifyCollectionChangedAction.Reset) columns.SelectedDefinition = null; };
            piles.Definitions.CollectionChanged += (s, e) => { if (e.Action == NotifyCollectionChangedAction.Reset) piles.SelectedDefinition = null; };

            columns.Load(engine);
            piles.Load(engine);

            // Both sections are valid after Load, even though the selection was nulled while the
            // lists were refilled.
            Assert.True(columns.CheckIsValid() && piles.CheckIsValid());
            Assert.Equal((column, pile), (columns.SelectedDefinition, piles.SelectedDefinition));
        }
    }
}
