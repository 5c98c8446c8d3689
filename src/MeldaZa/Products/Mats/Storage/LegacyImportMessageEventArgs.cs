/*
 * Carries a text message and an ImportProgress value as immutable event data, both set once in the
 * constructor and exposed read-only.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class LegacyImportMessageEventArgs : EventArgs
    {
        public LegacyImportMessageEventArgs(
            string message,
            ImportProgress importProgress)
        {
            Message = message;
            ImportProgress = importProgress;
        }

        public string Message { get; }
        public ImportProgress ImportProgress { get; }
    }
}
