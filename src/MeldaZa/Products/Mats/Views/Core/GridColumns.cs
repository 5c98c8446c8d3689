using System.Windows;
using MeldaZa.CoreAssets.Units.Formatters;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Views.Core
{
	/// <summary>
	/// Leading grid column that shows each row's number.
	/// </summary>
	public class RowNumberColumn : GridViewColumn
	{
	}

	/// <summary>
	/// Grid column of unit values, formatted by <see cref="UnitValueFormatter"/>; zero may show as
	/// an empty cell.
	/// </summary>
	public class UnitValueGridControlColumn : GridViewDataColumn
	{
		public IUnitValueFormatter UnitValueFormatter { get; set; }

		public bool ShowZeroAsEmptyString { get; set; }

		public bool ShowZeroAsEmptyCell { get; set; }

		public TextAlignment HeaderTextAlignment { get; set; }
	}
}
