using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MeldaZa.CoreAssets.DataExchange.CSV;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Definitions
{
	public static class DefinitionGridHelper
	{
		/// <summary>
		/// Maps a CSV column name to the property whose CSVColumnName attribute matches it exactly
		/// (ordinal, case-sensitive). The first match in array order wins. With no match, or for
		/// null or whitespace input, the name is returned unchanged. Example: "D" on a Diameter
		/// property maps to "Diameter".
		/// </summary>
		public static string GetPropertyNameForCsvProperty(string csvPropertyName, PropertyInfo[] definitionProperties)
		{
			if (string.IsNullOrWhiteSpace(csvPropertyName))
				return csvPropertyName;

			var property = definitionProperties
				.Select(property => new
				{
					property,
					dataExchangeAttribute = property.GetCustomAttribute<CSVColumnNameAttribute>()
				})
				.Where(a => a.dataExchangeAttribute is not null && string.Equals(a.dataExchangeAttribute.Name, csvPropertyName))
				.Select(a => a.property)
				.FirstOrDefault();

			return property is not null
				? property.Name
				: csvPropertyName;
		}

		#region selector helpers

		/// <summary>
		/// Uses the property name of the selected property and returns the name of <see cref="CSVColumnNameAttribute"/>, if exists, else the property name.
		/// </summary>
		/// <typeparam name="TDefinition">Type of the source</typeparam>
		/// <typeparam name="TValue">Type of the return value</typeparam>
		/// <param name="selector">the property reference expression</param>
		/// <returns>The value of the <see cref="CSVColumnNameAttribute.Name"/> or the property name.</returns>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		public static string GetCsvPropertyName<TDefinition, TValue>(Expression<Func<TDefinition, TValue>> selector)
		{
			ValidationHelper.IsNotNull(selector, nameof(selector), Component.GUI, "{2F06DF3B-2F89-4A25-8D5E-81B407831185}");

			var propertyName = ReflectionHelper<TDefinition>.GetProperty(selector).Name;

			var csvAttribute = typeof(TDefinition).GetProperty(propertyName)!.GetCustomAttribute<CSVColumnNameAttribute>();
			if (csvAttribute is not null)
				return csvAttribute.Name;

			return propertyName;
		}

		#endregion selector helpers

		/// <summary>
		/// Compares only the properties named in oldValues, using object.Equals, so boxed values
		/// compare by value. Example: {"Width": 5} against Width == 5 is unchanged. Null arguments
		/// or an empty dictionary give false.
		/// </summary>
		public static bool HasDataChanged<TDefinition>(TDefinition newData, IDictionary<string, object> oldValues)
		{
			if (newData is not null && oldValues is not null)
			{
				return oldValues.Any(valueEntry =>
				{
					var propertyName = valueEntry.Key;
					var newValue = ReflectionHelper.GetPropertyValue(newData, propertyName);
					return !Equals(valueEntry.Value, newValue);
				});
			}

			return false;
		}
	}
}
