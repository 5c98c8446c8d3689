#region using directives

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;

#endregion

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
	/// <summary>
	/// Builds unique names and spreadsheet-style letter labels from lists of existing ones.
	/// </summary>
	public static class UniquenessHelper
	{
		private const int CnstNumberOfLetters = 26;

		/// <summary>
		/// Gets the unique code
		/// </summary>
		/// <param name="existingCodes">The existing codes.</param>
		/// <param name="newCode">New code.</param>
		/// <param name="prefix">The prefix.</param>
		/// <returns>Unique code</returns>
		public static string GetUniqueCode(IList<string> existingCodes, string newCode, string prefix)
		{
			ValidationHelper.IsNotNull(existingCodes, "existingCodes", Component.Infrastructure, "{77251D6C-CA7F-4969-BB0F-665202F1F515}");

			bool codeIsEmpty = false;
			// With no usable code, the prefix becomes the base and numbering starts straight away:
			// prefix "P" gives "P1", "P2", and so on. With a code, the first candidate is the code
			// itself, then "Code (1)", "Code (2)".
			if (string.IsNullOrWhiteSpace(newCode))
			{
				codeIsEmpty = true;
				newCode = prefix;
			}

			int i = 1;
			string tempCode = codeIsEmpty ? newCode + i : newCode;
			string unqiueCodeFormat = codeIsEmpty ? "{0}{1}" : "{0} ({1})";
			// Comparison ignores case, so "abc" collides with "ABC". A null prefix with an empty
			// code yields candidates such as "1".
			while (existingCodes.Any(item => string.Equals(item, tempCode, System.StringComparison.OrdinalIgnoreCase)))
			{
				tempCode = unqiueCodeFormat.FormatText(newCode, i);
				// In the empty-code case the first retry formats i = 1 again, repeating "P1" once
				// before moving on to "P2". This wastes a pass but changes no result.
				i++;
			}

			return tempCode;
		}

		/// <summary>
		/// Determines whether loadCase has all upper cased letters.
		/// </summary>
		/// <param name="loadCase">The load case.</param>
		/// <returns>True if every character of the load case is upper case.</returns>
		public static bool IsCaseCorrectlyFormatted(string loadCase)
		{
			if (string.IsNullOrEmpty(loadCase))
			{
				return false;
			}

			return loadCase.ToCharArray().All(char.IsUpper);
		}

		/// <summary>
		/// Gets the next label.
		/// </summary>
		/// <param name="existingCodes">The existing codes.</param>
		/// <param name="prefix">The prefix.</param>
		/// <returns>Next label</returns>
		public static string GetNextLabel(this IList<string> existingCodes, string prefix)
		{
			ValidationHelper.IsNotNull(existingCodes, "existingCodes", Component.Infrastructure, "{AF838302-522A-41BB-A60F-4FF89B19D702}");
			ValidationHelper.IsNotNull(prefix, "prefix", Component.GUI, "{3FADDAE1-1DE7-485E-9373-24646BBCEF80}");

			var numbers = new List<int>();
			foreach (var existingCode in existingCodes)
			{
				// The prefix goes into the regex unescaped, so regex metacharacters in it change
				// what matches.
				var pattern = "^" + prefix + "(\\d+)$";
				var matches = Regex.Matches(existingCode, pattern, RegexOptions.IgnoreCase);
				if (matches.Count == 1)
				{
					int number;
					if (int.TryParse(matches[0]?.Groups[1]?.Value, out number))
					{
						numbers.Add(number);
					}
				}
			}

			// in the for each loop above 'numbers' are filled in
			int result = 1;

			if (numbers.Any())
			{
				// The next label follows the highest number found, not the first gap: "L1" and
				// "L5" give "L6".
				result = numbers.Max() + 1;
			}

			return string.Format(CultureInfo.InvariantCulture, "{0}{1}", prefix, result);
		}

		public static int GetNumberFromLabelFormattedLikeExcelColumn(string label)
		{
			ValidationHelper.IsNotNull(label, "label", Component.Infrastructure, "{152CC270-AC8C-4D11-B7C6-2AEC8D06EDEE}");

			int sum = 0;
			int factor = 1;
			for (int i = label.Length - 1; i >= 0; i--)
			{
				// Bijective base 26 with 'A' = 1: "AB" = 1*26 + 2 = 28. Any character outside A to
				// Z, including lowercase letters, gives a value outside 1 to 26 and no error.
				sum += ((label[i] - 65 + 1) * factor);
				factor *= CnstNumberOfLetters;
			}

			return sum;
		}

		public static string GetNextCase(IList<string> existingCases)
		{
			ValidationHelper.IsNotNull(existingCases, "existingCases", Component.Infrastructure, "{39C91BA1-C59A-43C4-80B0-916538D59DFE}");

			var numbers = new List<int>();
			foreach (var existingCode in existingCases)
			{
				// Every existing case is decoded as a letter label, so an empty list gives "A",
				// and "Z" gives "AA".
				numbers.Add(GetNumberFromLabelFormattedLikeExcelColumn(existingCode));
			}

			// in the for each loop above 'numbers' are filled in
			int result = 1;

			if (numbers.Any())
			{
				result = numbers.Max() + 1;
			}

			return GetLabelFormattedLikeExcelColumn(result);
		}

		/// <summary>
		/// Gets the label of the number same as excel column is formats -> A, B, ... Z, AA, AB etc.
		/// </summary>
		/// <param name="number">The number.</param>
		/// <returns>Label</returns>
		public static string GetLabelFormattedLikeExcelColumn(int number)
		{
			int remaining = number;
			string name = string.Empty;
			while (remaining > 0)
			{
				// Subtracting 1 makes the scheme zero-free: 27 gives digit 0 ('A') and remaining
				// (27 - 0) / 26 = 1 ('A'), which is "AA". Zero or a negative number returns an
				// empty string.
				int digit = (remaining - 1) % CnstNumberOfLetters;
				name = System.Convert.ToChar(65 + digit) + name;
				remaining = (remaining - digit) / CnstNumberOfLetters;
			}

			return name;
		}
	}
}
