/*
 * Limits both edge extension values to the closed range 0 to 1000000 with a localized message; for
 * example, 0 and 1000000 pass, while -0.5 and 1000000.5 fail.
 */
namespace MeldaZa.Products.Mats.ViewModels.Settings
{
	using FluentValidation;
	using MeldaZa.CoreAssets.Infrastructure.Extensions;
	using MeldaZa.CoreAssets.Localizer;
	using MeldaZa.Products.Mats.ViewModels.API;

	/// <summary>
	/// Class which validates the view model <see cref="IGeneralGridsSettingsPanelViewModel"/>
	/// </summary>
	internal sealed class GeneralGridsSettingsPanelViewModelValidator : AbstractValidator<IGeneralGridsSettingsPanelViewModel>
	{
		public GeneralGridsSettingsPanelViewModelValidator()
		{
			// Both rules repeat the bounds inside their messages, so changing a range means
			// changing those literals too.
			this.RuleFor(x => x.EdgeExtensionVertical).Must(x => x >= 0 && x <= 1000000).WithMessage((Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY.FormatText(0,1000000)).Dot());
			this.RuleFor(x => x.EdgeExtensionHorizontal).Must(x => x >= 0 && x <= 1000000).WithMessage((Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY.FormatText(0, 1000000)).Dot());
		}
	}
}
