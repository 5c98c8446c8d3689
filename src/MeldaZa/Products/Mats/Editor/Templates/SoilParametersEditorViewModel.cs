/*
 * Edits the subgrade modulus and allowable pressure of one soil definition in the template engine.
 * The SoilDefinitionSource given at construction picks either the plain soil or the soil at the
 * base of piles. Load copies the selected definition's values into the fields without validating
 * them or writing them back. Each setter validates the candidate pair, stores the value and calls
 * OnParameterChanged. That method revalidates the whole definition and, when it has no errors,
 * replaces the engine's selected definition before notifying the base class.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Validation.Definitions;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.Core.API;

namespace MeldaZa.Products.Mats.Editor.Templates
{
	internal sealed class SoilParametersEditorViewModel :
		TemplateSectionViewModelBase<ISoilParametersEditorView>
	{
		private readonly SoilDefinitionSource definitionSource;
		private double subgradeModulus;
		private double allowablePressure;

		public SoilParametersEditorViewModel (ISoilParametersEditorView view,
		                                      IViewModelServices services,
		                                      SoilDefinitionSource definitionSource) : base(view, services, true)
		{
			this.definitionSource = definitionSource;
		}

		public double SubgradeModulus
		{
			get => subgradeModulus;

			set
			{
				// The candidate model pairs the new modulus with the current pressure. A value
				// that fails validation is never stored, so the field keeps its previous value.
				if (!Validate(new SoilDefinitionModel(value, allowablePressure), nameof(SubgradeModulus)))
				{
					return;
				}

				if (subgradeModulus == value)
				{
					return;
				}

				RaisePropertyChanging(nameof(SubgradeModulus));
				subgradeModulus = value;
				// OnParameterChanged builds its model from the fields, so it must run after the
				// assignment to see the new value.
				OnParameterChanged();
				RaisePropertyChanged(nameof(SubgradeModulus));
			}
		}

		public double AllowablePressure
		{
			get => allowablePressure;

			set
			{
				if (!Validate(new SoilDefinitionModel(SubgradeModulus, value), nameof(AllowablePressure)))
				{
					return;
				}

				if (allowablePressure == value)
				{
					return;
				}

				RaisePropertyChanging(nameof(AllowablePressure));
				allowablePressure = value;
				OnParameterChanged();
				RaisePropertyChanged(nameof(AllowablePressure));
			}
		}

		private CoreAssets.AppManager.Mats.StorageModel.Entities.SoilDefinition SoilDefinition
		{
			get
			{
				// Any value other than the two handled ones throws, here and in Section.
				switch (definitionSource)
				{
					case SoilDefinitionSource.SoilAtPileBase:
						return Engine.Model.SelectedSoilAtPileBaseDefinition;
					case SoilDefinitionSource.Soil:
						return Engine.Model.SelectedSoilDefinition;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		private SoilSection Section
		{
			get
			{
				switch (definitionSource)
				{
					case SoilDefinitionSource.SoilAtPileBase:
						return Engine.Model.Definition.SoilAtBaseOfPiles;
					case SoilDefinitionSource.Soil:
						return Engine.Model.Definition.Soil;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public override bool CheckIsValid ()
		{
			// Unlike the setters, this checks both properties together, using the current
			// definition's label.
			var soilDefinition = new SoilDefinitionModel(SoilDefinition.Label, SubgradeModulus, AllowablePressure);
			var validator = new SoilDataValidator(Project);
			return IsValid && this.ValidateProperties(validator, soilDefinition, nameof(AllowablePressure),
			                                          nameof(SubgradeModulus));
		}

		#region Overrides of TemplateSectionViewModelBase

		public override void Load (TemplateEngine engine)
		{
			base.Load(engine);

			// Section reads Engine.Model, so it is read only after base.Load(engine) has run; a
			// missing section simply hides the editor.
			if (Section == null)
			{
				SetVisible(false);
				return;
			}

			SetVisible(Section.IsVisible);

			if (IsVisible)
			{
				SetValues(SoilDefinition.AllowablePressure, SoilDefinition.SubgradeModulus);
			}
		}

		protected override void OnParameterChanged ()
		{
			if (HasErrors)
			{
				return;
			}

			if (HasErrors)
			{
				return;
			}

			var soilDefinition = new SoilDefinitionModel(SoilDefinition.Label, SubgradeModulus, AllowablePressure);
			var validator = new SoilDataValidator(Project);
			var errors = validator.Validate(soilDefinition);

			// Each entry carries a list of errors. If any list is non-empty, the engine model is
			// left unchanged and the base notification is skipped.
			if (errors.Any(item => item.Value.Any()))
			{
				// No valid new value.
				return;
			}

			if (definitionSource == SoilDefinitionSource.SoilAtPileBase)
			{
				Engine.Model.SelectedSoilAtPileBaseDefinition = soilDefinition.Convert();
			}
			else
			{
				// This branch is reached for Soil; any other source value would already have
				// thrown when SoilDefinition.Label was read above.
				Engine.Model.SelectedSoilDefinition = soilDefinition.Convert();
			}
			base.OnParameterChanged();
		}

		#endregion Overrides of TemplateSectionViewModelBase

		private bool Validate (SoilDefinitionModel soil, [CallerMemberName] string propertyName = null)
		{
			var validator = new SoilDataValidator(Viewport.Project);
			return this.ValidateProperty(validator, soil, propertyName);
		}

		private void SetValues (double allowablePressure, double subgradeModulus)
		{
			// Assigning the fields directly bypasses the setters, so loading neither validates nor
			// writes back into the engine. ClearErrors then drops errors left from earlier edits.
			this.allowablePressure = allowablePressure;
			this.subgradeModulus = subgradeModulus;
			RaisePropertyChanged(nameof(AllowablePressure));
			RaisePropertyChanged(nameof(SubgradeModulus));
			ClearErrors();
		}
	}
}
