/*
 * Names the application components an error can be attributed to, with Undefined as the default
 * zero value of the enum.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
	#region enum Component

	public enum Component
	{
		Undefined,
		Infrastructure,
		Storage,
		StorageFile,
		Logger,
		LoggerLog4Net,
		DesktopControls,
		Geometry,
		GUI,
		GUIFramework,
		AppManager,
		AppFacade,
		DataExchange,
		Units,
		SectionEditor,
		FailureSurfaceVisualization,
		ColumnTemplatesFramework,
		ColumnReporter
	}

	#endregion enum Component
}
