/*
 * Signals errors while reading script output, such as a required property that is missing or has
 * the wrong type; it only forwards constructors to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ModelSupport
{
	internal sealed class ScriptException : Exception
	{
		public ScriptException()
		{
		}

		public ScriptException(string message)
			: base(message)
		{
		}

		public ScriptException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		private ScriptException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
