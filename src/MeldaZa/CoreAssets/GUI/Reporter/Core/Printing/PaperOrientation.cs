/*
 * Names the two paper orientations, portrait and landscape, used in report printing.
 */
namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing
{
	#region enum PaperOrientation

	public enum PaperOrientation
	{
		Portrait,
		Landscape
	}

	#endregion enum PaperOrientation
}
