/*
 * Filters solver output text. It splits a message on line feeds, drops each line containing
 * MatrixBadlyConditionedException in any letter case, and keeps every other line, blank ones
 * included.
 */
using System;
using System.Text;

namespace MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow
{
	/// <summary>
	/// Filter solver messages to display only important messages.
	/// </summary>
	internal sealed class SolverMessagesFilter
	{
		public string Process(string message)
		{
			if (string.IsNullOrWhiteSpace(message))
			{
				return message;
			}
			var result = new StringBuilder();
			var lines = message.Split('\n');
			// Lines are read from last to first, so the result lists them in reverse: for "a\nb"
			// it yields "b" then "a", with trailing line breaks removed.
			for (int i = lines.Length - 1; i >= 0; i--)
			{
				var line = lines[i].Trim('\r', '\n');
				if (CanAddLine(line))
				{
					result.AppendLine(line);
				}
			}

			return result.ToString().TrimEnd('\r', '\n');
		}

		private bool CanAddLine(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return true;
			}

			if (text.IndexOf("MatrixBadlyConditionedException", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return false;
			}


			return true;
		}
	}
}
