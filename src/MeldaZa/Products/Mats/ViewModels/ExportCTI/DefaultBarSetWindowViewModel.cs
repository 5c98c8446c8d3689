/*
 * Backs a modal window that lists the bars of one bar set group. Show copies the group's items
 * into BarSetItems, sets the title and the weight unit label, and then opens the view as a dialog;
 * CloseCommand closes it. WindowTitle and WeightUnit raise changing and changed notifications only
 * when the new value differs, so showing the same group again does not re-notify them.
 */
using System;
using Telerik.Windows.Controls;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.ViewModels.ExportCTI
{
    internal sealed class DefaultBarSetWindowViewModel : MatsViewModelBase<IDefaultBarSetWindowView>, IDefaultBarSetWindowViewModel
    {
        #region Fields

        private readonly IViewModelServices services;

        private string weightUnit;
        private string windowTitle;

        #endregion

        /// <summary>
        /// Creates an instance of <see cref="DefaultBarSetWindowViewModel"/>.
        /// </summary>
        public DefaultBarSetWindowViewModel(Lazy<IDefaultBarSetWindowView> view, IViewModelServices services)
            : base(view, services)
        {
            // The collection is created once here and reused; Show clears and refills it instead
            // of replacing it, so bindings to this instance stay attached.
            BarSetItems = new CustomObservableCollection<BarSetItem>();
            this.services = services;
            CloseCommand = new DelegateCommand(ExecuteCloseCommand);
        }

        public string WindowTitle
        {
            get => windowTitle;
            set
            {
                if (windowTitle != value)
                {
                    RaisePropertyChanging(nameof(WindowTitle));
                    windowTitle = value;
                    RaisePropertyChanged(nameof(WindowTitle));
                }
            }
        }

        public string WeightUnit
        {
            get => weightUnit;
            set
            {
                if (weightUnit != value)
                {
                    RaisePropertyChanging(nameof(WeightUnit));
                    weightUnit = value;
                    RaisePropertyChanged(nameof(WeightUnit));
                }
            }
        }

        public CustomObservableCollection<BarSetItem> BarSetItems  { get; set; }

        public DelegateCommand CloseCommand { get; }

        public void Show(BarSetGroupViewModel barSetGroup)
        {
            // Clearing first means no items from a previously shown group remain when the window
            // is reused.
            BarSetItems.Clear();
            BarSetItems.AddRange(barSetGroup.Items);
            WindowTitle = barSetGroup.BarSetName;
            // Only the SIMetric system gives kg/m; every other unit system shows plf. The unit is
            // read from the current project model on each Show, so it follows a unit system change
            // between calls.
            WeightUnit = 
                Services.ProjectContext.Model.ModelInfo.UnitSystem == UnitSystem.SIMetric ? "kg/m" : "plf";
            // All properties are set before the dialog opens, so the view shows the new group's
            // data as soon as it appears.
            View.ShowDialog();
        }

        /// <summary>
        /// The command parameter is ignored; closing depends only on the view.
        /// </summary>
        private void ExecuteCloseCommand(object parameter) => View.Close();
    }
}
