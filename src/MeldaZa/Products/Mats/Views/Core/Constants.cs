namespace MeldaZa.Products.Mats.Views.Core
{
	/// <summary>
	/// Column layout of the load combination grids.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// The row number and label columns come before the load case columns.
		/// </summary>
		public const int COLUMNS_APART_FROM_LOAD_CASES_AMOUNT = 2;

		public const double COLUMN_WIDTH_NINETY = 90;

		public const double MINIMUM_WIDTH_ONE_HUNDRED_NINETY_FOUR = 194;

		public const double SCROLLBAR_WIDTH_THIRTY = 30;
	}
}
