/*
 * Lets long-running work poll for cancellation, or throw at once if cancellation was requested.
 */
namespace MeldaZa.CoreAssets.Infrastructure
{
	#region interface

	public interface ICancellationToken
	{
		bool IsCancellationRequested { get; }

		void ThrowIfCancellationRequested();
	}

	#endregion interface
}
