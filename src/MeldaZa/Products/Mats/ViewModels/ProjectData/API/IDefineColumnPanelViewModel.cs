namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
	/// <summary>
	/// View model of a project data definitions panel.
	/// </summary>
	internal interface IDefineColumnPanelViewModel : IDefinitionPanelViewModel
	{
	}
}
