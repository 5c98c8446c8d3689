using System;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Generation
{
	/// <summary>
	/// The exception that is thrown when the generation throws an error.
	/// </summary>
	[Serializable]
	public sealed class ReportGenerationException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReportGenerationException"/> class.
		/// </summary>
		public ReportGenerationException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportGenerationException"/> class.
		/// </summary>
		/// <param name="message">A message.</param>
		public ReportGenerationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportGenerationException"/> class.
		/// </summary>
		/// <param name="message">A message.</param>
		/// <param name="innerException">An inner exception.</param>
		public ReportGenerationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportGenerationException"/> class.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Stream's context.</param>
		protected ReportGenerationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
