namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	/// <summary>
	/// Interface for the class that handles logical commands for creating a model from a template file.
	/// </summary>
	internal interface ITemplateActionsHandler
	{
		/// <summary>
		/// Shows the template selector window.
		/// </summary>
		void ShowSelector();

		/// <summary>
		/// Saves and exits.
		/// Delegates closing the window and proceed navigation.
		/// </summary>
		void SaveAndExit();

		/// <summary>
		/// Discards and exits.
		/// Delegates closing the window and proceed navigation.
		/// </summary>
		void DiscardAndExit();
	}
}
