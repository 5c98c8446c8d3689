using System;

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
	/// <summary>
	/// Marks a parameter that the marked validation method ensures is not <c>null</c>.
	/// </summary>
	sealed internal class ValidatedNotNullAttribute : Attribute
	{
		/// <summary>
		/// Code analysis recognizes this attribute by its name, treating the parameter as checked
		/// for null after the call.
		/// </summary>
		public ValidatedNotNullAttribute()
		{
		}
	}
}
