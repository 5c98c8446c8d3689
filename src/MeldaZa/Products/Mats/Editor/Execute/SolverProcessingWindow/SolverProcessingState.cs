namespace MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow
{
	/// <summary>
	/// The stage of a solver run, reported to the processing window.
	/// </summary>
	internal enum SolverProcessingState
	{
		CalculatingAnalyticalModel,
		PreparingSolverInput,
		SolverProcessing,
		ProcessingSolverResults,
		Done,
		Cancelled,
		Error
	}
}
