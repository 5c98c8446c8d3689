using System.Windows;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    public interface IMainModelValidator
    {
        ModelValidationResult ValidateModel();

        bool CheckIfShapesRemovalWhenRemovingNodesIsAllowed();

        ModelValidationResult CheckModelConstraints();
    }
}
