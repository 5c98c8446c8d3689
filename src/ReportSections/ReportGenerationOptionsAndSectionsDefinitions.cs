/*
 * Section renderers that decide from option check states whether to write anything and what to
 * write. CoverSection writes the cover page and the table of contents, adding a page break after
 * each only when a later section is selected. OptionTableSection writes one heading and then one
 * table per checked child combination option; SingleTableSection writes a single heading and
 * table. Both table sections follow the same sequence: build the table through the factory, write
 * only the heading if none is built, load the data, and return early when loaded rows are zero or
 * the table is disabled. Otherwise they write the heading, the excluded-field lines, the table,
 * release lazy rows and write the additional-field caption lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace ReportSections
{
    internal sealed class CoverSection : ReportFormatting.SectionRendererBase
    {
        public CoverSection(ReportFormatting.ReportPageContext context) : base(context)
        {
        }

        public override void Render()
        {
            // CoverContents gates both the cover page and the table of contents; when it is
            // unchecked, neither is written.
            if (!Options.CoverContents.IsChecked())
                return;
            if (Options.Cover.IsChecked())
            {
                Renderer.WriteCoverPage();
                // A page break follows the cover only if the contents or any later section will
                // follow it.
                if (Options.Contents.IsChecked() ||
                    Options.InputGeneralInformation.IsChecked() ||
                    Options.InputSolverOptions.IsChecked() ||
                    Options.Definitions.IsChecked() ||
                    Options.Assignments.IsChecked() ||
                    Options.AnalyticalModel.IsChecked() ||
                    Options.Results.IsChecked())
                {
                    Renderer.InsertPageBreak();
                }
            }

            if (Options.Contents.IsChecked())
            {
                Renderer.WriteTableOfContents(false);
                // Non-paged renderers stop right after the table of contents, so no page break is
                // inserted for them.
                if (!(Renderer is MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf.PagedReportWriter)) return;
                if (Options.InputGeneralInformation.IsChecked() ||
                    Options.InputSolverOptions.IsChecked() ||
                    Options.Definitions.IsChecked() ||
                    Options.Assignments.IsChecked() ||
                    Options.AnalyticalModel.IsChecked() ||
                    Options.Results.IsChecked())
                {
                    Renderer.InsertPageBreak();
                }
            }
        }
    }

    internal sealed class OptionTableSection : ReportFormatting.SectionRendererBase
    {
        private readonly string _headerTitle;
        private readonly Io.CombinationType _comboType;
        private readonly MeldaZa.CoreAssets.GUI.Reporter.Core.Data.Option _parentOption;
        private readonly Func<Io.CombinationType, int, MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.MatsTableBase>
            _tableFactory;

        public OptionTableSection(ReportFormatting.ReportPageContext context, MeldaZa.CoreAssets.GUI.Reporter.Core.Data.Option parentOption, string headerTitle, Io.CombinationType comboType,
            Func<Io.CombinationType, int, MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.MatsTableBase>
                tableFactory) : base(context)
        {
            _parentOption = parentOption ?? throw new ArgumentNullException(nameof(parentOption));
            _tableFactory = tableFactory ?? throw new ArgumentNullException(nameof(tableFactory));
            _headerTitle = headerTitle;
            _comboType = comboType;
        }

        public override void Render()
        {
            if (!_parentOption.IsChecked())
            {
                return;
            }

            List<ReportHelpers.IdentifiedOption> comboOptions;
            // Only IdentifiedOption children are kept. Their position in this filtered list is
            // used as the index into the combination definitions and the table factory, so child
            // order must match definition order. More children than definitions throws at
            // comboDefs[row].
            comboOptions = _parentOption.Children.OfType<ReportHelpers.IdentifiedOption>().ToList();
            Renderer.WriteHeading(_headerTitle, Aspose.Words.StyleIdentifier.Heading3, null,
                _parentOption.BookmarkName);
            for (int i = 0; i < comboOptions.Count; i++)
            {
                ReportHelpers.IdentifiedOption opt = comboOptions[i];
                if (opt.IsChecked())
                {
                    WriteCombinationTable(opt, i);
                }
            }
        }

        private void WriteCombinationTable(ReportHelpers.IdentifiedOption optCombo, int row)
        {
            // Service selects the service definitions; any other combination type uses the
            // ultimate definitions.
            List<LoadCombinationDefinition> comboDefs = _comboType == Io.CombinationType.Service
                ? Model.Input.ServiceLoadCombinationDefinitions
                : Model.Input.UltimateLoadCombinationDefinitions;
            string bkmk = optCombo.BookmarkName;
            string tblLoadCombTitle = comboDefs[row].Label;
            var tbl = _tableFactory(_comboType, row);
            // When the factory returns no table, only the heading with its bookmark is written.
            if (tbl == null)
            {
                Renderer.WriteHeading(tblLoadCombTitle, Aspose.Words.StyleIdentifier.Heading4, null, bkmk);
                return;
            }

            var wrtFac = LoadTableData(tbl);
            // When LoadTableData returns null, neither the row count nor IsEnabled is checked, and
            // the table is written.
            if (wrtFac != null)
            {
                // Returns before the heading, so an empty or disabled table leaves no trace in the
                // document.
                if (wrtFac.NumOfRows <= 0 || !tbl.IsEnabled())
                    return;
            }

            Renderer.WriteHeading(tblLoadCombTitle, Aspose.Words.StyleIdentifier.Heading4, null, bkmk);
            var headerContents = tbl.GetExcludedFields().ToList();
            // Excluded-field lines go above the table with the flag false; caption lines below it
            // use true.
            if (headerContents.Any())
                WriteLines(headerContents, false, Options.ResolveOption(optCombo));
            WriteWithOption(tbl, optCombo);
            // Lazy rows are released only after the table has been written.
            if (wrtFac != null)
                ReleaseLazyRows(tbl, wrtFac);
            var caption = tbl.GetAdditionalFields();
            WriteLines(caption, true, Options.ResolveOption(optCombo));
        }
    }

    internal sealed class SingleTableSection : ReportFormatting.SectionRendererBase
    {
        private readonly MeldaZa.CoreAssets.GUI.Reporter.Core.Data.Option _option;
        private readonly Aspose.Words.StyleIdentifier _style;
        private readonly string _headerContent;
        private readonly Func<MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.MatsTableBase>
            _tableFactory;

        /// <summary>
        /// Rejects null context, option and header content; a null table factory is allowed and
        /// leads to a heading-only section.
        /// </summary>
        public SingleTableSection(ReportFormatting.ReportPageContext context, MeldaZa.CoreAssets.GUI.Reporter.Core.Data.Option option,
            Aspose.Words.StyleIdentifier style, string headerContent,
            Func<MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.MatsTableBase> tableFactory = null) :
            base(context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            _option = option ?? throw new ArgumentNullException(nameof(option));
            _headerContent = headerContent ?? throw new ArgumentNullException(nameof(headerContent));
            _tableFactory = tableFactory;
            _style = style;
        }

        public override void Render()
        {
            if (!_option.IsChecked())
            {
                return;
            }

            // A null factory and a factory that returns null are treated the same way: only the
            // heading is written.
            MatsTableBase tbl = _tableFactory?.Invoke();
            if (tbl == null)
            {
                Renderer.WriteHeading(_headerContent, _style, null, _option.BookmarkName);
                return;
            }

            var wrtFac = LoadTableData(tbl);
            // As in OptionTableSection, the row count and IsEnabled are checked only when
            // LoadTableData returns a factory.
            if (wrtFac != null)
            {
                if (wrtFac.NumOfRows <= 0 || !tbl.IsEnabled())
                    return;
            }

            Renderer.WriteHeading(_headerContent, _style, null, _option.BookmarkName);
            var headerContents = tbl.GetExcludedFields().ToList();
            // Lines are written through WriteLinesWithOption with this section's own option,
            // rather than one resolved from Options.
            if (headerContents.Any())
                WriteLinesWithOption(headerContents, false, _option);
            WriteWithOption(tbl, _option);
            if (wrtFac != null)
                ReleaseLazyRows(tbl, wrtFac);
            var caption = tbl.GetAdditionalFields();
            WriteLinesWithOption(caption, true, _option);
        }
    }
}
