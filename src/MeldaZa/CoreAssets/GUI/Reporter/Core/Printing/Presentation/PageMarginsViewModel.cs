/*
 * Holds one margin preset (its type key, display text and four edges) and copies it to and from a
 * PageMarginsSpecification.
 */
using System;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing.Presentation
{
	public sealed class PageMarginsViewModel : NotifyPropertyChangedObjectBase
	{
		private PageMarginType key;

		private string displayValue;

		private double left;

		private double top;

		private double right;

		private double bottom;

		public PageMarginType Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public string DisplayValue
		{
			get
			{
				return displayValue;
			}
			set
			{
				displayValue = value;
			}
		}

		public double Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
			}
		}

		public double Top
		{
			get
			{
				return top;
			}
			set
			{
				top = value;
			}
		}

		public double Right
		{
			get
			{
				return right;
			}
			set
			{
				right = value;
			}
		}

		public double Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				bottom = value;
			}
		}

		/// <summary>
		/// Overwrites every field from the specification and returns this instance so the call can
		/// be chained, e.g. new PageMarginsViewModel().CopyFrom(spec); a null specification throws
		/// ArgumentNullException.
		/// </summary>
		public PageMarginsViewModel CopyFrom(PageMarginsSpecification margins)
		{
			if (margins == null)
			{
				throw new ArgumentNullException("margins");
			}
			Key = margins.MarginType;
			DisplayValue = margins.DisplayValue;
			Left = margins.Left;
			Top = margins.Top;
			Right = margins.Right;
			Bottom = margins.Bottom;
			return this;
		}

		/// <summary>
		/// Writes all six values into the given specification and returns that same object; a null
		/// argument throws before any field is changed.
		/// </summary>
		public PageMarginsSpecification CopyTo(PageMarginsSpecification margins)
		{
			if (margins == null)
			{
				throw new ArgumentNullException("margins");
			}
			margins.MarginType = Key;
			margins.DisplayValue = DisplayValue;
			margins.Left = Left;
			margins.Right = Right;
			margins.Top = Top;
			margins.Bottom = Bottom;
			return margins;
		}
	}
}
