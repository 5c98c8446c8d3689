	namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// Interface for a viewport.
	/// </summary>
	internal interface IViewport
	{
		#region Properties

		/// <summary>
		/// Gets the viewport host to which it is is attached.
		/// </summary>
		/// <remarks>Instance of type <see cref="Controls.ViewportHost"/></remarks>
		object View { get; }

		/// <summary>
		/// Gets or sets a value indicating whether viewport is active.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
		///   <remarks>Althought there is only one viewport active at a certain moment, we need a reference to it, when it is deactivated </remarks>
		/// </value>
		bool IsActive { get; set; }
		
		/// <summary>
		/// Gets or sets the host that it is attached to.
		/// </summary>
		/// <value>
		/// The host.
		/// </value>
		ViewportHost Host { get; set; }
		
		/// <summary>
		/// Gets the scope settings.
		/// </summary>
		/// <value>
		/// The scope settings.
		/// </value>
		ScopeSettings ScopeSettings { get; }

		/// <summary>
		/// Generic int <br/>
		/// Gets the viewport automatic identifier.
		/// </summary>
		/// <value>
		/// The viewport automatic identifier.
		/// </value>
		int AutoIdentifier { get; }

		#endregion

		/// <summary>
		/// Handles cleaning up before the viewport view is closed.
		/// </summary>
		void HandleClosing();
	}
}
