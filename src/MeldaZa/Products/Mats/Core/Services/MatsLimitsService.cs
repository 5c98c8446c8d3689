/*
 * Checks whether a number of nodes can be added to the current project's model without going over
 * the configured node limit. When the limit would be exceeded, it shows the user a localized
 * message dialog over the active window and reports failure. The node count is read from the model
 * at call time, so each check counts the nodes already present.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.API;
using System.Windows;
using Localizer = MeldaZa.CoreAssets.Localizer.Strings;

namespace MeldaZa.Products.Mats.Core.Services
{
    internal sealed class MatsLimitsService: IMatsLimitsService
    {
        #region Fields

        private readonly IProjectContext projectContext;
        private readonly IMatsLimits matsLimits;
        private readonly IWindowLocator windowLocator;
        private readonly IDialogService dialogService;
        #endregion Fields

        #region Constructors

        public MatsLimitsService(IProjectContext projectContext, IMatsLimits matsLimits,IWindowLocator windowLocator,IDialogService dialogService)
        {
            this.projectContext = projectContext;
            this.matsLimits = matsLimits;
            this.windowLocator = windowLocator;
            this.dialogService = dialogService;
        }

        #endregion Constructors

        #region Methods

        public bool CanAddNodes(int count)
        {
            var totalNodesAfterAddingNodes = projectContext.Model.Nodes.Count + count;
            // Example: 95 existing nodes plus a count of 10 gives 105, which a limit of 100
            // refuses; 90 plus 10 equals the limit and passes.
            if (totalNodesAfterAddingNodes <= matsLimits.TotalNoOfNodes)
                return true;

            var message = Localizer.StringCannotAddMoreThanXNodes.FormatText(matsLimits.TotalNoOfNodes).Dot();
            // The dialog is queued with BeginInvoke on the application thread, so false is
            // returned without waiting for the user to close the message box.
            LayoutHelper.BeginInvokeOnApplicationThread(() => dialogService.Show(windowLocator.GetActiveWindow(), message, MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None));
            return false;
        }

        #endregion Methods
    }
}
