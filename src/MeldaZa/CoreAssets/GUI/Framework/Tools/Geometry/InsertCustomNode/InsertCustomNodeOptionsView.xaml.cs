using System.Diagnostics.CodeAnalysis;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.InsertCustomNode
{
	/// <summary>
	/// Interaction logic for InsertCustomNodeOptionsView.
	/// </summary>
	public sealed partial class InsertCustomNodeOptionsView : ToolOptionsViewBase, IInsertCustomNodeOptionsView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InsertCustomNodeOptionsView" /> class.
		/// </summary>
		public InsertCustomNodeOptionsView ()
		{
			// The tool assigns itself as DataContext through the IToolOptionsView member below, so
			// the XAML bindings resolve against InsertCustomNodeTool.
			InitializeComponent ();
		}

		#region IToolOptionsView Members

		/// <summary>
		///  Gets or sets the data context.
		/// </summary>
		/// <value>
		///  The data context.
		/// </value>
		object IToolOptionsView.DataContext { get { return DataContext; } set { DataContext = value; } }
		#endregion
	}
}
