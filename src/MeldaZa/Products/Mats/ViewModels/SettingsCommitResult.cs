namespace MeldaZa.Products.Mats.ViewModels
{
	/// <summary>
	/// Outcome of committing one panel of a settings or project data window.
	/// </summary>
	public sealed class SettingsCommitResult
	{
		public SettingsCommitResult(bool isSuccessful, string errorMessage = null, bool requiresApplicationRestart = false)
		{
			this.IsSuccessful = isSuccessful;
			this.ErrorMessage = errorMessage;
			this.RequiresApplicationRestart = requiresApplicationRestart;
		}

		public bool IsSuccessful { get; }

		/// <summary>
		/// Shown to the user when the commit failed.
		/// </summary>
		public string ErrorMessage { get; }

		/// <summary>
		/// The change takes effect only after the application restarts.
		/// </summary>
		public bool RequiresApplicationRestart { get; }
	}
}
