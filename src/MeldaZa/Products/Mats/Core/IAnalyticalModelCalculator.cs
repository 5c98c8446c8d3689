using System;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.Infrastructure;

namespace MeldaZa.Products.Mats.Core
{
    /// <summary>
    /// Builds the analytical model of the project and tells whether it still matches the project.
    /// </summary>
    internal interface IAnalyticalModelCalculator
    {
        event EventHandler<SelectedItemChangedEventArgs<bool>> IsOutdatedChanged;

        bool IsOutdated { get; }

        AnalyticalModel AnalyticalModel { get; }

        bool DisableIsOutdatedCompletely { get; set; }

        void HandleNewProjectLoaded();

        void Calculate(ICancellationToken cancellationToken);

        void VerifyIsCurrent();

        void ResetModel();
    }
}
