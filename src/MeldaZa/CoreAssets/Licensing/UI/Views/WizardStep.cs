/*
 * Names the license wizard steps: welcome, license request, license type choice, then standalone
 * or network activation.
 */
namespace MeldaZa.CoreAssets.Licensing.UI.Views
{
	#region enum WizardStep

	internal enum WizardStep
	{
		WelcomeScreen,
		LicenseRequest,
		LicenseTypeSelect,
		StandaloneActivation,
		NetworkActivation,		
	}

	#endregion enum WizardStep
}
