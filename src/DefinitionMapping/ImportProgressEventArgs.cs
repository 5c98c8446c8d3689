using System;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;

namespace DefinitionMapping
{
	/// <summary>
	/// Import progress event arguments.
	/// </summary>
	internal sealed class ImportProgressEventArgs : EventArgs
	{
		/// <summary>
		/// This is set once in the constructor and exposed read-only.
		/// </summary>
		private readonly ImportProgress _Progress;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImportProgressEventArgs"/> class.
		/// </summary>
		/// <param name="progress">The progress.</param>
		public ImportProgressEventArgs(ImportProgress progress)
		{
			_Progress = progress;
		}

		/// <summary>
		/// Gets the progress.
		/// </summary>
		/// <value>
		/// The progress.
		/// </value>
		public ImportProgress Progress
		{
			get
			{
				return _Progress;
			}
		}
	}
}
