/*
 * Describes one column's label, type and two dimensions as XML attributes, and turns itself into
 * the storage-model ColumnDefinition.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

using System;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Models
{
	[XmlRoot("Column")]
	public sealed class ColumnSpecs
	{
		#region Constructors

		public ColumnSpecs(String label, TemplateColumnType type, Double xDimension, Double yDimension)
		{
			Label = label;
			Type = type;
			XDimension = xDimension;
			YDimension = yDimension;
		}

		/// <summary>
		///   For serialization only
		/// </summary>
		public ColumnSpecs()
		{
		}

		#endregion
		#region Properties

		[XmlAttribute("Label")]
		public String Label { get; set; }

		[XmlAttribute("Type")]
		public TemplateColumnType Type { get; set; }

		[XmlAttribute("XDimension")]
		public Double XDimension { get; set; }

		[XmlAttribute("YDimension")]
		public Double YDimension { get; set; }

		#endregion
		#region Methods

		public ColumnDefinition ToDefinition()
		{
			// The enum cast converts by numeric value, so each TemplateColumnType member must
			// share its number with the matching ColumnType member. Definitions built here always
			// get isDefault false.
			return new ColumnDefinition(Label, (ColumnType)Type, XDimension, YDimension, isDefault: false);
		}

		#endregion
	}
}
