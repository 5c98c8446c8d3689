/*
 * Default IMainModelValidator: ValidateModel and CheckModelConstraints report Ok without
 * inspecting anything, and CheckIfShapesRemovalWhenRemovingNodesIsAllowed asks the user through
 * the dialog service whether shapes made invalid by removing nodes may be removed.
 */
using System.Windows;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    public sealed class DefaultMainModelValidator : IMainModelValidator
    {
        #region Private Fields

        private readonly IDialogService dialogService;
        private readonly IApplicationInfoProvider applicationInfoProvider;

        #endregion Private Fields

        #region Constructors

        public DefaultMainModelValidator(IDialogService dialogService, IApplicationInfoProvider applicationInfoProvider)
        {
            this.dialogService = dialogService;
            this.applicationInfoProvider = applicationInfoProvider;
        }

        #endregion Constructors

        #region Methods

        public ModelValidationResult ValidateModel()
        {
            // Only Result is set; Description and Instructions stay null and CanModelBeLoaded
            // stays false.
            return new ModelValidationResult { Result = ValidationResult.Ok };
        }

        public bool CheckIfShapesRemovalWhenRemovingNodesIsAllowed()
        {
            string message = Strings.StringDeletingTheseNodesWouldCreateInvalidShapesWhichWillBeRemoved.Dot(true) + Strings.StringDoYouWantToContinue.Question();
            // OK is both a button offered and the default; any other result, such as Cancel, makes
            // the method return false.
            bool userAllowedToRemoveShapes = dialogService.Show(message, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None)
                == MessageBoxResult.OK;
            return userAllowedToRemoveShapes;
        }

        public ModelValidationResult CheckModelConstraints()
        {
            return new ModelValidationResult { Result = ValidationResult.Ok };
        }
        #endregion Methods
    }
}
