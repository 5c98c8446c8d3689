#region Using Directives

using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;

#endregion

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
	#region Class ValidationHelper

	/// <summary>
	/// Provides validation methods, which throw engine specific exceptions.
	/// </summary>
	public static class ValidationHelper
	{
		#region Methods

		/// <summary>
		/// Checks if an integer value parameter is in the given range.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="minValue">The smallest valid value.</param>
		/// <param name="maxValue">The biggest valid value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is smaller then <paramref name="minValue"/>
		/// or bigger then <paramref name="maxValue"/>.</exception>
		public static void IsInRange(int parameter, string parameterName, int minValue, int maxValue, Exceptions.Component component, string trackingGuid)
		{
			// Both bounds are inclusive; a reversed range, with min greater than max, rejects
			// every value.
			if ((parameter < minValue) || (parameter > maxValue))
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValidRangeIsFromXToY.FormatText(minValue, maxValue).Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if an double value parameter is in the given range.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="minValue">The smallest valid value.</param>
		/// <param name="maxValue">The biggest valid value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is smaller then <paramref name="minValue"/>
		/// or bigger then <paramref name="maxValue"/>.</exception>
		public static void IsInRange(double parameter, string parameterName, double minValue, double maxValue, Exceptions.Component component, string trackingGuid)
		{
			// A NaN parameter fails both comparisons and so passes the check.
			if ((parameter < minValue) || (parameter > maxValue))
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValidRangeIsFromXToY.FormatText(minValue, maxValue).Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if an float value parameter is in the given range.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="minValue">The smallest valid value.</param>
		/// <param name="maxValue">The biggest valid value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is smaller then <paramref name="minValue"/>
		/// or bigger then <paramref name="maxValue"/>.</exception>
		public static void IsInRange(float parameter, string parameterName, float minValue, float maxValue, Exceptions.Component component, string trackingGuid)
		{
			// A NaN parameter fails both comparisons and so passes the check.
			if ((parameter < minValue) || (parameter > maxValue))
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValidRangeIsFromXToY.FormatText(minValue, maxValue).Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if an decimal value parameter is in the given range.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="minValue">The smallest valid value.</param>
		/// <param name="maxValue">The biggest valid value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is smaller then <paramref name="minValue"/>
		/// or bigger then <paramref name="maxValue"/>.</exception>
		public static void IsInRange(decimal parameter, string parameterName, decimal minValue, decimal maxValue, Exceptions.Component component, string trackingGuid)
		{
			if ((parameter < minValue) || (parameter > maxValue))
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValidRangeIsFromXToY.FormatText(minValue, maxValue).Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if an integer value parameter is positive or zero.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is negative.</exception>
		public static void IsNotNegative(int parameter, string parameterName, Exceptions.Component component, string trackingGuid)
		{
			if (parameter < 0)
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValueShouldNotBeNegative.Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if an double value parameter is positive or zero.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is negative.</exception>
		public static void IsNotNegative(double parameter, string parameterName, Exceptions.Component component, string trackingGuid)
		{
			// Negative zero and NaN both pass, because neither compares less than zero.
			if (parameter < 0)
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValueShouldNotBeNegative.Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if an float value parameter is positive or zero.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is negative.</exception>
		public static void IsNotNegative(float parameter, string parameterName, Exceptions.Component component, string trackingGuid)
		{
			if (parameter < 0)
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValueShouldNotBeNegative.Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if an decimal value parameter is positive or zero.
		/// </summary>
		/// <param name="parameter">The checked value.</param>
		/// <param name="parameterName">A descriptive name of the value.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="parameter"/> is negative.</exception>
		public static void IsNotNegative(decimal parameter, string parameterName, Exceptions.Component component, string trackingGuid)
		{
			if (parameter < 0)
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					Strings.StringValueShouldNotBeNegative.Dot(),
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Ensures that a specified object parameter is not null.
		/// </summary>
		/// <param name="item">The checked parameter.</param>
		/// <param name="parameterName">The parameter name.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> is <see langword="null"/>.</exception>
		public static void IsNotNull([ValidatedNotNull] this object item, string parameterName, Exceptions.Component component, string trackingGuid)
		{
			// The trackingGuid is passed through so that each throwing call site can be identified
			// from the exception.
			if (item == null)
			{
				throw new ArgumentNullException(
					parameterName,
					trackingGuid,
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		/// <summary>
		/// Checks if the specified string is not null and else it is not an empty string nor contains only whitespaces.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		/// <param name="parameterName">The parameter name.</param>
		/// <param name="component">Component that call this method</param>
		/// <param name="trackingGuid">unique identifier of throw</param>
		/// <exception cref="ArgumentException"> if <paramref name="parameter"/> is <see langword="null"/>, an empty string ("") or contains whitespaces only.</exception>
		public static void IsNotNullOrEmptyOrWhiteSpace([ValidatedNotNull] this string parameter, string parameterName, Exceptions.Component component, string trackingGuid)
		{
			// Null, empty and whitespace-only strings are all reported as ArgumentException, not
			// ArgumentNullException.
			if (string.IsNullOrWhiteSpace(parameter))
			{
				throw new ArgumentException(
					parameterName,
					trackingGuid,
					Strings.StringValueShouldNotBeEmpty.Dot(),
					component,
					ErrorType.InvalidMethodParameter);
			}
		}

		#endregion
	}

	#endregion
}
