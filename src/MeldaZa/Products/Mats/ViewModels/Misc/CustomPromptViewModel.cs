/*
 * Backs a modal numeric-input prompt. Text, icon, unit and button content are plain properties set
 * before Show. Every number written to InputValue passes through the FluentValidation validator
 * and is stored only if it is valid. The close command decides whether the dialog ends as
 * accepted. Show resets Accepted, refreshes all bindings and opens the window over the main
 * window, and the caller reads Accepted and InputValue once the dialog has closed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FluentValidation;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    internal sealed class CustomPromptViewModel : MatsViewModelBase<Views.API.ICustomPrompt>, ICustomPromptViewModel
    {
        private double inputValue;

        public CustomPromptViewModel(Lazy<ICustomPrompt> view, IViewModelServices services)
            : base(view, services)
        {
            CloseCommand = new DelegateCommand(ExecuteCloseCommand);
        }

        public Icon Icon { get; set; }

        public string Message { get; set; }

        public string InputLabel { get; set; }

        public AttributeData Unit { get; set; }

        public AbstractValidator<double> Validator { get; set; }

        public bool Accepted { get; set; }

        public string OkButtonContent { get; set; }

        public DelegateCommand CloseCommand { get; }

        /// <summary>
        /// Converted from the icon's handle on every read, so each read yields a new image source.
        /// It is null when no Icon is set.
        /// </summary>
        public ImageSource IconImage
        {
            get
            {
                return CreateImageSourceFromIcon(Icon);
            }
        }

        public double InputValue
        {
            get
            {
                return inputValue;
            }

            set
            {
                // A rejected value is dropped. The field keeps its previous number, and the error
                // recorded by ValidateInputValue is what the view shows for the input.
                if (!ValidateInputValue(value))
                {
                    return;
                }

                RaisePropertyChanging(nameof(InputValue));
                inputValue = value;
                RaisePropertyChanged(nameof(InputValue));
            }
        }

        public void Show()
        {
            Accepted = false;
            RefreshAllProperties();
            View.SetOwner(Services.WindowLocator.FindMainWindow());
            View.ShowDialog();
        }

        private bool ValidateInputValue(double inputValue)
        {
            // Errors are cleared first so only the latest attempt's message remains. On failure,
            // just the first validator error is reported, even when several rules fail.
            ClearErrors();
            var result = Validator.Validate(inputValue);
            if (result.IsValid)
            {
                return true;
            }

            string errorMessage = result.Errors.First().ToString();
            AddError(nameof(InputValue), errorMessage);
            return false;
        }

        private void ExecuteCloseCommand(object parameter)
        {
            // A false parameter means cancel. The dialog closes with Accepted left at the false
            // value Show set.
            if (!(bool)parameter)
            {
                View.Close();
                return;
            }

            // OK taken by Enter leaves the focus in the box: its value typed last is pushed first.
            Services.MouseAndKeyboard.CommitEditionOfFocusedInputElement();
            // If the value just committed failed validation, the dialog stays open so the user can
            // correct it instead of accepting a stale number.
            if (HasErrors)
            {
                return;
            }

            Accepted = true;
            View.Close();
        }

        private ImageSource CreateImageSourceFromIcon(Icon icon)
        {
            if (icon == null)
            {
                return null;
            }

            var bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            return bs;
        }
    }
}
