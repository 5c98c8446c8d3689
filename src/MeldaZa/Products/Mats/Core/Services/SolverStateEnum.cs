namespace MeldaZa.Products.Mats.Core.Services
{
    /// <summary>
    /// Whether the solver results match the current model.
    /// </summary>
    public enum SolverStateEnum
    {
        NotSolved,
        Solved,

        /// <summary>
        /// The name the results views read for a successful run.
        /// </summary>
        SolveCompleted = Solved,
        Outdated,
        Unknown
    }
}
