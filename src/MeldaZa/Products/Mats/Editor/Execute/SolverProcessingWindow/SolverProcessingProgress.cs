/*
 * Progress payload: the processing stage and the report text for it.
 */
namespace MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow
{
	internal sealed class SolverProcessingProgress
	{
		public SolverProcessingState ProcessingState;
		public string AnalysisReport;
	}
}
