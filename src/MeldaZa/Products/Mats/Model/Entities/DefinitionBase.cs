using System.Collections;
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Entities
{
	/// <summary>
	/// Base for project definitions, carrying default and assignment flags with change
	/// notification.
	/// </summary>
	public class DefinitionBase : NotifyPropertyChangedObjectBase, IDefinition
	{
		private bool isDefault;
		private bool isAssigned;

		#region Properties
		public bool IsDefault
		{
			get => isDefault;
			set
			{
				if (isDefault != value)
				{
					// Unlike the other properties, IsDefault also raises PropertyChanging first,
					// so listeners can see the old value.
					RaisePropertyChanging(nameof(IsDefault));
					isDefault = value;
					RaisePropertyChanged(nameof(IsDefault));
				}
			}
		}

		public bool IsAssigned
		{
			get => isAssigned;
			set => SetProperty(ref isAssigned, value);
		}

		/// <summary>
		/// If set to true the following properties will get validated as soon
		/// as they are modified:
		/// 
		/// for <see cref="ValidatableDefinitionBase"/> :
		/// <see cref="ValidatableDefinitionBase.SetPropertyAndValidateAllProperties"/> 
		/// </summary>
		public bool EnableAutoValidation { get; set; } = true;

		/// <summary>
		/// Plain definitions never report errors; validatable subclasses override this.
		/// </summary>
		public virtual bool HasErrors => false;
		#endregion

		public virtual void ClearValidationErrors() { }

		public virtual IEnumerable GetErrors(string propertyName) => new List<string>();

		public virtual IDictionary<string, List<string>> ValidateAllProperties() => new Dictionary<string, List<string>>();

		public virtual void ValidateAllProperties(object originalItem) { }

		public virtual void ValidateProperties(params string[] properties) { }

		/// <summary>
		/// Plain definitions copy their fields; definitions with references override this.
		/// </summary>
		public virtual object ModelCopy() => MemberwiseClone();
	}
}
