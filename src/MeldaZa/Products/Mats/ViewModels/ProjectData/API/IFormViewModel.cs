using System.Collections.Generic;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
	/// <summary>
	/// Interface for any form of the project data edition
	/// </summary>
	public interface IFormViewModel
	{
		/// <summary>
		/// Gets a value indicating whether a form has any error.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has error; otherwise, <c>false</c>.
		/// </value>
		bool HasErrors { get; }

		/// <summary>
		/// Gets a value indicating whether a form has a binding error.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has binding error; otherwise, <c>false</c>.
		/// </value>
		bool HasBindingErrors { get; }

		/// <summary>
		/// Gets or sets a value indicating whether form is expanded
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is form expanded; otherwise, <c>false</c>.
		/// </value>
		bool IsFormExpanded { get; set; }

		/// <summary>
		/// Updates the form based on entity.
		/// </summary>
		void UpdateForm();

		/// <summary>
		/// Changes the controls visibility.
		/// </summary>
		/// <param name="shouldHideControls">if set to <c>true</c> [should hide controls].</param>
		void ChangeControlsVisibility(bool shouldHideControls);

		/// <summary>
		/// Changes the form visibility.
		/// </summary>
		void ChangeFormVisibility();

		/// <summary>
		/// Gets the errors associated with a property
		/// </summary>
		/// <param name="propertyName">The name of the property</param>
		/// <returns></returns>
		IList<string> GetErrors(string propertyName);
	}
}
