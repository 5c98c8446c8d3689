/*
 * Bundles what each section renderer needs beyond the base writer: the content options, the
 * reporting model and the reporter settings manager. SectionRendererBase reads all three through
 * its Context property.
 */
using System;
using ReportSections;
using Reports.TableWriting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;

namespace ReportFormatting
{
    public sealed class ReportPageContext : ReportWriterBase
    {
        private readonly MatsDocumentContentOptions _options;
        private readonly MatsReportingModel _model;
        private readonly IMatsReporterSettingsManager _settings;

        public ReportPageContext(ContentRenderer renderer, MatsDocumentContentOptions options, MatsReportingModel model, IMatsReporterSettingsManager settings, bool renderXmlTestTags)
            : base(renderer, renderXmlTestTags)
        {
            // Options and model are required and throw ArgumentNullException when null, while
            // settings is stored as given; ReleaseLazyRows reads it for its row limit.
            _settings = settings;
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatsDocumentContentOptions Options
        {
            get { return _options; }
        }

        public MatsReportingModel Model
        {
            get { return _model; }
        }

        public IMatsReporterSettingsManager Settings => _settings;
    }
}
