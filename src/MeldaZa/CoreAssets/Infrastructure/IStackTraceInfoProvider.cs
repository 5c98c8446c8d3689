/*
 * Reports the name of the method at a given stack depth, and the full current stack trace.
 */
using System.Diagnostics.CodeAnalysis;

namespace MeldaZa.CoreAssets.Infrastructure
{
	#region interface

	public interface IStackTraceInfoProvider
	{
		string GetMethodName(int nestingLevel);

		/// <summary>
		/// Silences the code analysis hint that suggests turning this getter-like method into a
		/// property.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		string GetCurrentStackTrace();
	}

	#endregion interface
}
