/*
 * Parses a load combination line such as "U1 = 1.2D + 1.6L" into a LoadCombinationFactors. It uses
 * regexes to pull out the label and each signed factor with its type letter, and fills a factors
 * object from them. It then accepts the text only if LoadCombinationFactors.ToString reproduces it
 * exactly, so only canonically formatted lines succeed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
namespace App.ModelMapping
{
	internal sealed class LoadCombinationParser
	{
		public bool TryParse(string text, out LoadCombinationFactors factors )
		{
			factors = null;
			if ( string.IsNullOrWhiteSpace( text ) )
			{
				return false;
			}
			// The label is the first U or S followed by digits anywhere in the text, and its
			// original case is kept.
			Match labelMatch = labelRegex.Match( text );
			if ( !labelMatch.Success )
			{
				return false;
			}
			string label = labelMatch.Groups[ "Label" ].Value;
			foreach ( Match match in factorRegex.Matches( text ) )
			{
				if ( !match.Groups[ "Factor" ].Success || !match.Groups[ "Type" ].Success )
				{
					return false;
				}
				// Spaces are dropped so that "+ 1.6" parses as +1.6, and the type letter is
				// upper-cased to match the map keys.
				string factorValue = match.Groups[ "Factor" ].Value.Replace( " ", string.Empty );
				string factorType = match.Groups[ "Type" ].Value.Replace( " ", string.Empty ).ToUpperInvariant();
				if ( !typeMap.TryGetValue( factorType, out LoadCaseType type ) )
				{
					return false;
				}
				if ( !double.TryParse( factorValue, NumberStyles.Any, CultureInfo.InvariantCulture, out double value ) )
				{
					return false;
				}
				// The object is created only at the first valid term, so a false return later in
				// the loop can leave a partly filled object in the out parameter.
				if ( factors == null )
				{
					factors = new LoadCombinationFactors( label );
				}
				factors.SetFactor( type, value );
			}
			// This rejects text with no terms (factors is null), terms out of D, L, S, W, E, H
			// order, a repeated type, or "1D" where ToString would print "1.0D".
			if ( !string.Equals( text, factors?.ToString() ) )
			{
				return false;
			}
			return factors?.HasAnyFactor() ?? false;
		}
		private readonly Regex factorRegex = new Regex( "(?<Factor>(-|\\+)?(\\s+)?(\\d+(\\.\\d+)?))(?<Type>D|L|S|W|E|H)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant );
		private readonly Regex labelRegex = new Regex( "(?<Label>(U|S)(\\d+))", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant );
		private readonly Dictionary<string, LoadCaseType> typeMap = new Dictionary<string, LoadCaseType>
		{
			{
				"D",
				LoadCaseType.Dead
			},
			{
				"L",
				LoadCaseType.Live
			},
			{
				"S",
				LoadCaseType.Snow
			},
			{
				"W",
				LoadCaseType.Wind
			},
			{
				"E",
				LoadCaseType.EQ
			},
			{
				"H",
				LoadCaseType.Soil
			}
		};
	}
}
