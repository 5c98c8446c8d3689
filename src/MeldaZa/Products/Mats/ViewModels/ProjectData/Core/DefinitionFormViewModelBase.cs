/*
 * Backs an editing form whose own properties are validated against the panel's current selection,
 * and merges those validator errors with WPF binding errors that the view reports. The constructor
 * subscribes to the view's BindingValidationOccurred event and UnsubscribeAllEvents removes that
 * handler. Validation reads the ViewModel's property named SelectedItem by reflection and passes
 * it to the validator. The setter helpers write an accepted value back to the selected item's
 * property of the same name, so the item changes only when the form value passes validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Core
{
	public abstract class DefinitionFormViewModelBase<TViewModel> : ValidatableDefinitionBase, INotifyDataErrorInfo, IFormViewModel
	{
		/// <summary>
		/// Names of properties that have at least one binding error, such as text that could not
		/// convert to the target type.
		/// </summary>
		private readonly HashSet<string> propertiesInError = new HashSet<string>();
		/// <summary>
		/// Maps each binding error currently reported by the view to its source property name.
		/// </summary>
		private readonly Dictionary<ValidationError, string> bindingErrorProperties = new Dictionary<ValidationError, string>();
		/// <summary>
		/// May be null; then no binding errors are tracked and HasBindingErrors stays false.
		/// </summary>
		private readonly IView view;
		private bool isFormExpanded = true;

		protected DefinitionFormViewModelBase(TViewModel viewModel, IView view)
		{
			this.view = view;
			ViewModel = viewModel;

			if (view != null)
				view.BindingValidationOccurred += View_BindingValidationOccurred;
		}

		public bool HasBindingErrors => propertiesInError.Any();
		protected TViewModel ViewModel { get; }

		public bool IsFormExpanded
		{
			get => isFormExpanded;
			set
			{
				if (isFormExpanded == value)
					return;

				isFormExpanded = value;
				RaisePropertyChanged(() => IsFormExpanded);
			}
		}

		public abstract void UpdateForm();
		public abstract void ChangeControlsVisibility(bool shouldHideControls);

		/// <summary>
		/// Binding errors never reach the validator, so both sources must be checked to know
		/// whether the form is in error.
		/// </summary>
		public bool CheckHasErrors() => HasErrors || HasBindingErrors;
			
		public override void ClearValidationErrors()
		{
			base.ClearValidationErrors();
			// Binding error tracking is reset together with the validator's errors.
			propertiesInError.Clear();
			bindingErrorProperties.Clear();
		}

		public override void UnsubscribeAllEvents()
		{
			base.UnsubscribeAllEvents();

			if (view != null)
				view.BindingValidationOccurred -= View_BindingValidationOccurred;
		}

		/// <summary>
		/// Unlike the base version, this does not call RefreshErrors afterwards.
		/// </summary>
		public override void ValidateProperties(params string[] properties)
				=> Validator.Validate(this, ReflectionHelper.GetPropertyValue(ViewModel, "SelectedItem"), properties);

		public override IDictionary<string, List<string>> ValidateAllProperties()
				=> Validator.Validate(this, ReflectionHelper.GetPropertyValue(ViewModel, "SelectedItem"));

		protected virtual bool SetPropertyAndValidateAllProperties<T>(ref T storage, T value, object selectedItem,
				[CallerMemberName] string propertyName = null)
		{
			var isChanged = SetProperty(ref storage, value, propertyName);

			if (isChanged)
				ValidateProperties(propertyName);

			var errors = GetErrors(propertyName);
			// A null result is treated as no errors, just like an empty list.
			var hasNoErrors = errors == null || errors.Count <= 0;

			// An invalid value stays on the form only; the selected item keeps its last valid
			// value.
			if (isChanged && selectedItem != null && hasNoErrors)
				ReflectionHelper.SetPropertyValue(selectedItem, propertyName, value);

			// Returns false both for an unchanged value and for a change that failed validation.
			return isChanged && hasNoErrors;
		}

		protected virtual bool SetPropertyAndValidateAllPropertiesForLeftPanel<T>(ref T storage, T value, object selectedItem,
			[CallerMemberName] string propertyName = null)
		{
			var isChanged = SetProperty(ref storage, value, propertyName);

			// Same validation call as ValidateProperties, made directly on the validator.
			if (isChanged)
				Validator.Validate(this, ReflectionHelper.GetPropertyValue(ViewModel, "SelectedItem"), propertyName);

			var errors = GetErrors(propertyName);
			var hasNoErrors = errors == null || errors.Count <= 0;

			if (isChanged && selectedItem != null && hasNoErrors)
				ReflectionHelper.SetPropertyValue(selectedItem, propertyName, value);

			return isChanged && hasNoErrors;
		}

		public void ChangeFormVisibility() => IsFormExpanded = !IsFormExpanded;
		public IList<string> GetErrors(string propertyName) => Validator.GetPropertyErrors(propertyName);

		private void View_BindingValidationOccurred(object sender, ValidationErrorEventArgs e)
		{
			// Errors that do not come from a BindingExpression, or whose source property cannot be
			// resolved, are ignored.
			var sourceProperty = (e.Error.BindingInError as System.Windows.Data.BindingExpression)?.ResolvedSourcePropertyName;
			if (string.IsNullOrEmpty(sourceProperty))
				return;

			switch (e.Action)
			{
				case ValidationErrorEventAction.Removed:
					bindingErrorProperties.Remove(e.Error);
					// A property can have several binding errors; for example, with two errors on
					// Label, removing one leaves Label in error until the second is removed.
					if (!bindingErrorProperties.ContainsValue(sourceProperty))
						propertiesInError.Remove(sourceProperty);
					break;

				case ValidationErrorEventAction.Added:
					bindingErrorProperties[e.Error] = sourceProperty;
					propertiesInError.Add(sourceProperty);
					break;
				
				default:
					// Reached only for an action other than Added or Removed.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
