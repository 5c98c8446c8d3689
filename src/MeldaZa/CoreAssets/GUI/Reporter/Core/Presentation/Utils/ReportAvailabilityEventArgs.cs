using System;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Utils
{
    /// <summary>Tells whether the data a report was made from is still valid.</summary>
    public sealed class ReportAvailabilityEventArgs : EventArgs
    {
        public ReportAvailabilityEventArgs(bool isSourceValid)
        {
            IsSourceValid = isSourceValid;
        }

        public bool IsSourceValid { get; }
    }
}
