using System;

namespace MeldaZa.Products.Mats.Core
{
    /// <summary>
    /// Scopes in which model changes do not mark the analytical model and the solver results as outdated.
    /// </summary>
    public interface IUndoManagerScopeService
    {
        bool IsAnalyticalChangesDetectionDisabled { get; }

        bool ScopeAffectSolver { get; }

        IDisposable BeginDisableAnalyticalChangesDetectionScope(bool affectsSolver = true);
    }
}
