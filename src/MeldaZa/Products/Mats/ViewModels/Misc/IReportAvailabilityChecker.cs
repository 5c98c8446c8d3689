/*
 * Raises events when the report source becomes invalid or an availability check finishes. It can
 * be switched off by flag, through a disposable handle or for a time span, and it can be cloned.
 */
using System;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Utils;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    interface IReportAvailabilityChecker
    {
        event EventHandler ReportSourceBecameInvalid;

        event EventHandler<ReportAvailabilityEventArgs> ReportAvailabilityChecked;

        bool IsEnabled { get; set; }

        /// <summary>
        /// Returns an IDisposable that the caller owns and should dispose.
        /// </summary>
        IDisposable Disable();
        void DisableForNext(TimeSpan timeSpan);

        void MarkCurrent();

        IReportAvailabilityChecker Clone();

    }
}
