/*
 * Keeps validation state for a definition in a validator fetched from ValidatorProvider by the
 * object's runtime type, and turns each validation pass into ErrorsChanged and HasErrors
 * notifications so bound views refresh. Property setters in subclasses go through
 * SetPropertyAndValidateAllProperties, which stores the value and, if it changed and
 * EnableAutoValidation is on, validates that one property. The explicit Validate calls run the
 * validator first, then RefreshErrors raises one ErrorsChanged per property still in error plus a
 * final null-named one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Entities
{
	public abstract class ValidatableDefinitionBase : DefinitionBase, INotifyDataErrorInfo
	{
		/// <summary>
		/// The field: target puts JsonIgnore on the event's backing field, so Newtonsoft.Json does
		/// not serialize the subscriber list.
		/// </summary>
		[field: JsonIgnore]
		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		[JsonIgnore]
		public override bool HasErrors => Validator.HasErrors;

		/// <summary>
		/// Looked up again on every access rather than stored in a field.
		/// </summary>
		[JsonIgnore]
		public IValidator Validator => ValidatorProvider.GetValidator(GetType());

		public void ClearPropertyErrors(string propertyName)
		{
			// The event and HasErrors change are raised even if the property had no errors, so
			// listeners always re-query.
			Validator.ClearPropertyErrors(propertyName);
			OnErrorsChanged(new DataErrorsChangedEventArgs(propertyName));
			RaisePropertyChanged(nameof(HasErrors));
		}

		public IEnumerable GetErrors(string propertyName) => Validator.GetErrors(propertyName);

		public override void ClearValidationErrors()
		{
			// Captured before ClearErrors because afterwards the validator reports no properties
			// in error, and the views showing those errors would never be told to clear them.
			var propertiesInError = Validator.GetPropertiesInError();

			Validator.ClearErrors();
			propertiesInError.ForEachItem(item => OnErrorsChanged(new DataErrorsChangedEventArgs(item)));
			RaisePropertyChanged(nameof(HasErrors));
			// A null property name signals that every property may have changed.
			RaisePropertyChanged(null);
		}

		public IDictionary<string, List<string>> GetValidationErrors() => Validator.Validate(this);

		public virtual IDictionary<string, List<string>> ValidateAllProperties()
		{
			var validationError = Validator.Validate(this);
			// Runs after validation so the notifications reflect the new result.
			RefreshErrors();
			return validationError;
		}

		public virtual void ValidateProperties(params string[] properties)
		{
			Validator.Validate(this, properties);
			RefreshErrors();
		}
		public virtual void ValidateAllProperties(object originalItem)
		{
			Validator.Validate(this, originalItem);
			RefreshAllProperties();
			RefreshErrors();
		}
		public bool IsModelValid() => !HasErrors;

		public void RefreshErrors()
		{
			var propertyNames = Validator.GetPropertiesInError();
			foreach (var propertyName in propertyNames)
				OnErrorsChanged(new DataErrorsChangedEventArgs(propertyName));

			RaisePropertyChanged(nameof(HasErrors));
			// The null-named event tells listeners that object-level errors may have changed as
			// well as per-property ones.
			OnErrorsChanged(new DataErrorsChangedEventArgs(null));
		}
		protected virtual bool SetPropertyAndValidateAllProperties<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) => SetPropertyAndValidateAllPropertiesImpl(ref storage, value, propertyName);

		protected bool SetPropertyAndValidateAllPropertiesImpl<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			var isChanged = SetProperty(ref storage, value, propertyName);

			// Unchanged values are not revalidated; with EnableAutoValidation off, the value is
			// still stored and validation waits for an explicit call.
			if (isChanged && EnableAutoValidation)
				ValidateProperties(propertyName);

			return isChanged;
		}

		protected virtual void OnErrorsChanged(DataErrorsChangedEventArgs e) => ErrorsChanged?.Invoke(this, e);
		protected ValidatableDefinitionBase() { }
	}
}
