/*
 * Reports whether a reporter supports keeping its configuration and highlighting critical items.
 */
namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API {
	public interface IReporterFeaturesDescriptor {
		bool SupportsKeepReporterConfiguration { get; }
		bool SupportsHighlightingCriticalItems { get; }
	}
}
