namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode
{
	using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

	/// <summary>
	/// define the ModifyNodeOptionsView view.
	/// </summary>
	/// <seealso cref="ToolOptionsViewBase" />
	///  <seealso cref="IModifyNodeOptionsView" />
	public sealed partial class ModifyNodeOptionsView : ToolOptionsViewBase, IModifyNodeOptionsView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ModifyNodeOptionsView"/> class.
		/// </summary>
		public ModifyNodeOptionsView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets/sets the view model.
		/// </summary>
		object IToolOptionsView.DataContext
		{
			// An explicit interface member that passes through to the WPF DataContext, so the view
			// model set via the interface binds the view.
			get => this.DataContext;
			set => this.DataContext = value;
		}
	}
}
