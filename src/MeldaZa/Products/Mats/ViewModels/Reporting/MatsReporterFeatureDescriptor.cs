/*
 * Declares the Mats reporter's features: keeping reporter configuration is enabled, while
 * highlighting critical items stays false.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    internal sealed class MatsReporterFeatureDescriptor : IReporterFeaturesDescriptor
    {
        public bool SupportsHighlightingCriticalItems { get; }
        public bool SupportsKeepReporterConfiguration { get; } = true;
    }
}
