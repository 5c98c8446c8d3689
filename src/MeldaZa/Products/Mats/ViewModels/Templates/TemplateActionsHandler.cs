/*
 * Runs entry into and exit from template-editing mode. ShowSelector shows the selector dialog and
 * asks to save pending changes. It then builds a project from the chosen template through a
 * template engine, resets change tracking and undo, and builds the editor viewport in a chain of
 * steps queued on the application thread. SaveAndExit validates the active template viewport's
 * model and announces it as the loaded project. DiscardAndExit leaves edition and runs the New
 * command. The engine's base model comes lazily from the base template model provider. Each path
 * refreshes the design code shown in the status bar.
 */
using System;
using System.Linq;
using System.Windows;
using App.Factories;
using ModelSupport;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.Templates;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.Templates;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	internal sealed class TemplateActionsHandler : ITemplateActionsHandler
	{
		private readonly ITemplateSelectorViewModel templateSelector;
		private readonly IBaseTemplateModelProvider baseTemplateModelProvider;
		private readonly IProjectChangesTracker changesTracker;
		private readonly IReporterRunner reporterRunner;
		private readonly IViewModelServices services;
		private readonly ITemplatesEditorScope templatesEditorScope;

		public TemplateActionsHandler(
			IViewModelServices services,
			ITemplatesEditorScope templatesEditorScope,
			ITemplateSelectorViewModel templateSelector,
			IBaseTemplateModelProvider baseTemplateModelProvider,
			IProjectChangesTracker changesTracker,
			IReporterRunner reporterRunner)
		{
			this.templateSelector = templateSelector;
			this.baseTemplateModelProvider = baseTemplateModelProvider;
			this.changesTracker = changesTracker;
			this.reporterRunner = reporterRunner;
			this.services = services;
			this.templatesEditorScope = templatesEditorScope;
		}

		public void SaveAndExit()
		{
			// Nothing happens unless the active viewport is a template editor.
			if (!(services.Viewports.ActiveViewport is ITemplateEditorViewport viewport))
			{
				return;
			}

			// If validation fails, the user stays in template edition.
			if (!ValidateOnSave(viewport, out var model))
			{
				return;
			}

			services.GuiController.ExitTemplateEdition();

			// The rest is queued on the application thread, so it runs after this call has
			// returned.
			LayoutHelper.BeginInvokeOnApplicationThread(() =>
			{
				UpdateDesignCode(model);

				// Undo is turned back on before the model is announced as the loaded project.
				services.UndoManager.IsEnabled = true;

				services.MessageBus.NotifyProjectLoaded(model);

				// A further queued step begins and at once completes a composite undo action,
				// after the load notification has been handled. Nothing runs between the two
				// calls.
				LayoutHelper.BeginInvokeOnApplicationThread(() =>
				{
					services.UndoManager.BeginCompositeMementoAction();
					services.UndoManager.CompleteCompositeMementoAction();
				});
			});
		}

		public void DiscardAndExit()
		{
			// The status bar goes back to the design code of the project context's current model
			// before edition ends and a new project is created.
			UpdateDesignCode(services.ProjectContext.Model);

			services.GuiController.ExitTemplateEdition();

			services.Commands.New.Execute();
		}

		public void ShowSelector()
		{
			// Exceptions from the dialog through the synchronous setup are reported and the
			// backstage is closed. Code in the queued steps runs later, outside this try.
			try
			{
				if (templateSelector.ShowDialog(services.WindowLocator.FindMainWindow() as IView))
				{
					// A false or null answer to the save prompt (GetValueOrDefault treats null as
					// false) abandons the chosen template.
					if (!services.MessageBus.RequestAskForSaveIfChangesArePresent().GetValueOrDefault())
					{
						return;
					}

					// When the dialog returns true, the selected template, group, unit system and
					// design code must all be set. A null selection throws, which ends up in the
					// catch below.
					var template = templateSelector.SelectedTemplate.Definition;
					var group = templateSelector.SelectedGroup.TemplatesGroup;
					var engine = CreateTemplateEngine(template, group, templateSelector.SelectedUnitSystem.Value, templateSelector.SelectedDesignCode.Value);
					// Parameter values are applied to the engine before Execute builds the storage
					// model.
					engine.SetParameterValues();

					var storageModel = engine.Execute();
					var newProject = services.StorageModelConverter.Convert(storageModel);
					// Nodes are merged on the converted project before any viewport receives it.
					newProject.MergeNodes();

					reporterRunner.CloseAll();

					services.GuiController.IsBackstageOpen = false;
					services.GuiController.IsStartupPageOpen = false;

					services.GuiController.EnterTemplateEdition();

					// The new project counts as untitled and unchanged: both file paths are
					// cleared, the tracker and undo history are reset, and the title shows the
					// untitled string.
					changesTracker.CurrentlyLoadedFilePath = null;
					changesTracker.CurrentlyImportedFilePath = null;
					changesTracker.Reset();

					services.UndoManager.Clear();
					services.GuiController.ApplicationTitle = $"{services.ApplicationInfo.ApplicationName} - {Strings.StringUntitled}";
					UpdateDesignCode(newProject);

					LayoutHelper.BeginInvokeOnApplicationThread(() =>
					{
						// Viewport creation waits here for the renderer initializers to finish.
						EyeshotInitializer.Instance.WaitForInitializers();

						var templatesViewport = services.Viewports.CreateTemplateEditorViewport();
						
						templatesViewport.Engine = engine;
						templatesViewport.Project.SetModel(newProject, false);
						templatesViewport.ScopeSettings.ActiveScope = templatesEditorScope;

						var renderOptions = templatesViewport.EditorContext.RenderOptions;

						// Point loads are filtered by the first load case definition's Case, or by
						// null when the project has no load case definitions.
						renderOptions.NodesLoadCasePointLoadColorFilter = newProject.LoadCaseDefinitions.FirstOrDefault()?.Case;
						renderOptions.ShowColumnLabels = false;
						renderOptions.ShowPileLabels = false;
						renderOptions.ShowSlabLabels = false;

						// Activation, redraw and focus are queued one step later, after the
						// viewport's engine, model and scope are set.
						LayoutHelper.BeginInvokeOnApplicationThread(() =>
						{
							services.GuiController.IsLoading = false;
							services.Viewports.SetActiveViewport(templatesViewport.Host.Pane);
							templatesViewport.RefreshAfterTemplateParameterChange();
							templatesViewport.Renderer.RedrawAll();
							templatesViewport.Editor.SetFocus(null);
							templatesViewport.Editor.Focus();
							services.Viewports.InvalidateViewControlsVisibility();

							templatesViewport.Host.Container.Focus();
							templatesViewport.Host.PaneGroup.SelectedItem = templatesViewport.Host.Pane;

							LayoutHelper.BeginInvokeOnApplicationThread(() =>
							{
								// In the last queued step, every entity is switched to regenerate
								// always, then the entities are regenerated and the editor is
								// invalidated.
								templatesViewport.Editor.Entities.ForEach(0, entity =>
								{
									entity.RegenMode = devDept.Eyeshot.Entities.regenType.RegenAlways;
								});

								templatesViewport.Editor.Entities.Regen();
								templatesViewport.Editor.Invalidate();
							});
						});
					});
				}
			}
			catch (Exception ex)
			{
				services.ErrorsHandler.HandleUnexpectedException(Strings.StringFailedToInitializeTemplate.Dot(), ex, services.ApplicationInfo.AppInfo());
				services.GuiController.IsBackstageOpen = false;
			}
		}

		private void UpdateDesignCode(MatsModel model)
		{
			var options = new LocalizationFacadeImpl();
			// AvailableDesignCodes is looked up by the model's design code, so a code missing from
			// it yields the default value. A new facade is created on each call.
			services.GuiController.StatusBar.DesignCode.Value = options.AvailableDesignCodes.GetValueOrDefault(model.ModelInfo.DesignCode); // Update to current design code.
		}

		private bool ValidateOnSave(ITemplateEditorViewport viewport, out MatsModel model)
		{
			var arguments = new RequestValidationEventArgs();
			// Handlers on the message bus fill in the validation arguments; only an IsValid equal
			// to false blocks the save.
			services.MessageBus.RequestTemplateParametersValidation(arguments);

			model = null;

			if (arguments.IsValid == false)
			{
				services.DialogService.Show(services.WindowLocator.GetActiveWindow(), Strings.StringPleaseCorrectErrorsInTemplateParameters.Dot(), Strings.StringError, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}

			// The model is assigned and merged only after parameter validation. If the capacity
			// check then fails, the out value is already set even though false is returned.
			model = viewport.Project.Model;
			model.MergeNodes();
			
			var storageModel = services.StorageModelConverter.Convert(model);
			var limits = new MatsCapacityValidator(new MatsLimits());
			var result = limits.Validate(storageModel);

			if (!result.IsValid)
			{
				// The error text is the capacity headline followed by each validator error message
				// on its own line.
				var message = Strings.StringModelCapacityExceeded.Dot() + Environment.NewLine + string.Join(Environment.NewLine, result.Errors.Select(item => item.ErrorMessage));
				services.DialogService.Show(services.WindowLocator.GetActiveWindow(), message, Strings.StringError, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}

			return true;
		}

		private TemplateEngine CreateTemplateEngine(TemplateDefinition template, TemplatesGroup group, UnitSystem unitSystem, DesignCodeId designCode)
		{
			// The base model is not built here. The lambda passes it to the engine, which calls it
			// to get the base model. The culture is fixed to en-US.
			return TemplateEngineFactory.Create(template, group, unitSystem, designCode,
				() => baseTemplateModelProvider.Create(unitSystem, designCode)
				, "en-US");
		}
	}
}
