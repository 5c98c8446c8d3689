using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using ReporterState;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    /// <summary>
    /// This class is used to aggregate the application information that would be needed by any specialized or actor classes involved in application business logic processing associated with the Mats Reporting application.
    /// </summary>
    public sealed class MatsReportingApplicationContext : ReportingViewModelBase, IReportingState, IMatsReportingApplicationContext
    {
        /// <summary>
        /// This property is used to allow the application "master model" data representation objects to update the current in-memory values of this application session with the most recently fetched data.  The <see cref="P:Products.Mats.ViewModels.Reporting.API.IMatsReportingApplicationContext"/> is meant to provide any specialized operation and action classes interacting with this application framework with access to the application-specific data they deal with.
        /// </summary>
        public ApplicationData ApplicationData { get; } = new ApplicationData();
        /// <summary>
        /// This property encapsulates the current model data for the application, including reporter model.
        /// </summary>
        public MatsReportingModel Model { get; set; }
        /// <summary>
        /// This property encapsulates the current display options that dictate how to generate the current report.
        /// </summary>
        public ReporterParameters DisplayOptions { get; }
        /// <summary>
        /// This property encapsulates the current document generation options that dictate how to generate the current format of report.
        /// </summary>
        public MatsDocumentContentOptions DocumentOptions { get; }
        /// <summary>
        /// The commands go straight to the base class, which keeps them for its Commands property;
        /// the display and document options are made fresh here and can't be replaced after
        /// construction, though their contents can still change.
        /// </summary>
        public MatsReportingApplicationContext(IReporterCommands commands) : base(commands)
        {
            DocumentOptions = new MatsDocumentContentOptions();
            // The document options start with solver messages already taken out of the results, so
            // a caller wanting them has to add them back after construction.
            DocumentOptions.RemoveSolverMessagesFromResults();
            DisplayOptions = new ReporterParameters();
        }
    }
}
