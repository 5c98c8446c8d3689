/*
 * Builds a report's cover page and running page headers in two forms: a fixed-width text report
 * that a paginator writes line by line, and a Word document built with Aspose.Words. On the text
 * side, MatsTextReportGenerator wires a HeaderedPaginator, a MatsDocumentContext and a
 * CoverPageRenderer into one report definition, then saves the paginator's output. On the Word
 * side, MatsPdfReportGenerator pairs a ReportBuildContext with a CoverPageBuilder, then renders
 * every page section in BuildDocument. Both sides take licensee, product and file name from the
 * model's GeneralInfo. Static validators at the end can only ever clear a ref isValid flag, so
 * calls can be chained.
 */
#region

using System;
using System.Globalization;
using System.IO;
using Aspose.Words;
using Aspose.Words.Drawing;
using ReportFormatting;
using ReportHelpers;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Paged;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using MeldaZa.CoreAssets.GUI.SharedResources.Graphics.Mats.Reporter;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.CoreAssets.Units.Validation;
using TextUtilities;

using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Enumerable = System.Linq.Enumerable;

#endregion
namespace MatsReporting
{
    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal sealed class CoverPageRenderer : TextContentRenderer
    {
        #region Constants and Fields

        private const string CoverTemplate =
            "\r\n\r\n\r\n\r\n\r\n" +
            "                                     oo      oo                o\r\n" +
            "                                     ooo    ooo               oo\r\n" +
            "                  ooooo    oooooo    oooo  oooo    ooooo      oo       ooooo\r\n" +
            "                 oo    o   oo   oo   oo oooo oo   o    oo     oo      oo    o\r\n" +
            "                 oo        oo   oo   oo  oo  oo    oooooo   oooooo    oo\r\n" +
            "                  ooooo    oo   oo   oo      oo   oo   oo     oo       ooooo\r\n" +
            "                      oo   oooooo    oo      oo   oo   oo     oo           oo\r\n" +
            "                 o    oo   oo        oo      oo   oo   oo     oo  o   o    oo\r\n" +
            "                  ooooo    oo        oo      oo    ooooo o     ooo     ooooo  (TM)\r\n" +
            "\r\n\r\n\r\n" +
            "=================================================================================================\r\n" +
            "{0}\r\n" +
            "A Computer Program for Analysis and Design of Foundation Mats, Combined Footings, and Slabs on Grade\r\n" +
            "                        Copyright © 1988-{1}, MELDAZA, LLC.\r\n" +
            "                                    All rights reserved\r\n" +
            "=================================================================================================\r\n" +
            "\r\n\r\n" +
            "Licensee   stated   above   acknowledges   that   MELDAZA   (SP)   is   not   and   cannot\r\n" +
            "be responsible  for  either  the  accuracy   or  adequacy  of  the  material  supplied   as input\r\n" +
            "for processing  by  the  telveVo  computer  program.  Furthermore,  MELDAZA  neither  makes\r\n" +
            "any warranty expressed nor  implied with  respect   to the correctness  of the  output   prepared\r\n" +
            "by the telveVo program.  Although MELDAZA has  endeavored to produce  telveVo error free the\r\n" +
            "program is not  and cannot   be  certified  infallible. The  final and   only  responsibility for\r\n" +
            "analysis,   design    and     engineering   documents     is    the    licensee's.   Accordingly,\r\n" +
            "MELDAZA  disclaims all  responsibility in  contract, negligence  or other  tort for    any\r\n" +
            "analysis, design  or engineering documents prepared  in connection  with the  use of  the  telveVo\r\n" +
            "program.                                                                                        \r\n";

        /// <summary>
        /// Holds the same object that is passed to the base constructor, typed as
        /// MatsDocumentContext so that Options can be reached.
        /// </summary>
        private readonly MatsDocumentContext documentContext;
        #endregion

        #region Constructors and Destructor

        public CoverPageRenderer(MatsDocumentContext context)
            : base(context) { documentContext = context; }

        #endregion

        #region Public Properties

        public MatsDocumentContext Context => documentContext;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Writes the whole cover as one block. The steps run in this order: header flag, name
        /// centring, bookmarks and document-map entries, template formatting, then one WriteLine
        /// with line splitting switched off.
        /// </summary>
        public override void RenderCoverPage()
        {
            // Clears the paginator's AddHeaderToFirstPage flag before any cover text is written,
            // so HeaderedPaginator's header lines are not requested for this first page.
            Context.Paginator.AddHeaderToFirstPage = false;

            var programNameAndVersion = Context.ProgramNameAndVersion;
            if (!string.IsNullOrWhiteSpace(programNameAndVersion))
            {
                // Centres the name under the banner. The name is padded to a width of 49 plus half
                // its length plus 1. For a 20-character name the width is 49 + 11 = 60, so PadLeft
                // adds 40 spaces. A null or blank name skips the padding and is passed to the
                // template unchanged.
                const int startingLength            = 20 + 4 + 25;
                var       totalLengthShouldBeAdded= programNameAndVersion.Length / 2 + 1;
                var       leftPaddingAmount       = startingLength + totalLengthShouldBeAdded;
                programNameAndVersion             = programNameAndVersion.PadLeft(leftPaddingAmount);
            }

            // Places the contents bookmark and the cover bookmark, each on a single space. The
            // document-map entries below refer to these same bookmark names.
            DrawCover(Context.Options.CoverContents.BookmarkName, " ");
            DrawCover(Context.Options.Cover.BookmarkName,         " ");
            // These two literal lines are copied from the template and become the visible titles
            // of the two document-map entries.
            var title     = @"oo      oo                o";
            var startText = @"ooo    ooo               oo";
 
            // The contents bookmark is registered at Heading1 and the cover bookmark at Heading2,
            // so the cover entry sits one level below the contents entry.
            Context.DocumentMap.Add(Context.Options.CoverContents.BookmarkName, title,     StyleIdentifier.Heading1);
            Context.DocumentMap.Add(Context.Options.Cover.BookmarkName,         startText, StyleIdentifier.Heading2);

            // Fills the template's two placeholders, giving one multi-line string that is written
            // in a single call below.
            var text = CoverTemplate.FormatText(programNameAndVersion, MatsGlobalInfo.CopyrightYear);

            // NOTE: Needed to override the behavior present in the 2018.01 paginator affecting cover page content.
            var split = Context.Paginator.AutoSplitLongLines;
            // The paginator's AutoSplitLongLines value is saved first. The finally block restores
            // it even if deformatting or writing throws, so later report pages keep their normal
            // line splitting.
            try
            {
                // Splitting is turned off so that the template's wide lines are written as they
                // are, keeping their column alignment.
                Context.Paginator.AutoSplitLongLines = false;
                text                                 = DeformatText(text);
                Context.Paginator.WriteLine(text, false);
            }
            finally { Context.Paginator.AutoSplitLongLines = split; }
        }

        #endregion
    }
}
namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Paged
{
    /// <summary>
    /// Used to convert MATS text to be used with Aspose.
    /// @internal
    /// </summary>
    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    public sealed class MatsTextDeformatter : ITextDeformatter
    {
        #region Public Methods and Operators

        /// <summary>
        /// Converts text and replaces some characters
        /// </summary>
        /// <param name="text"></param>
        /// <returns>
        /// Returns the result as <see cref="String"/>
        /// </returns>
        public string DeformatText(string text)
        {
            var convertTagsToStyle = new PlainTextConverter();
            // ConvertText runs first, and the replacements are then applied to its output. Escaped
            // angle brackets become literal characters, non-breaking spaces become ordinary
            // spaces, and a superscript two becomes "^2". For example, "m²" ends up as "m^2".
            return convertTagsToStyle.ConvertText(text).Replace("&lt;", "<").Replace("&gt;", ">")
                                     .Replace(SymbolText.NonBreakingSpace, " ")
                                     .Replace("²", "^2");
        }

        #endregion

        /// <summary>
        /// Adds no members of its own; it only provides the EntityDecoder instance that
        /// DeformatText calls.
        /// </summary>
        private sealed class PlainTextConverter : EntityDecoder
        {
        }
    }
}
namespace MatsReporting
{
    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal sealed class MatsDocumentContext : TextDocumentContext
    {
        #region Constants and Fields

        private readonly MatsDocumentContentOptions options;
        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Gives the base context a new MatsTextDeformatter, which makes that deformatter part of
        /// every text document built with this context.
        /// </summary>
        public MatsDocumentContext(TextPaginator paginator, bool splitLongTables, string programNameAndVersion,
                   MatsDocumentContentOptions options)
            : base(paginator, new MatsTextDeformatter(), splitLongTables, programNameAndVersion)
        {
            // A null options argument fails here, at construction, and not later when Options is
            // first read.
            this.options = options ?? throw new ArgumentNullException(nameof(options));
        }

        #endregion

        #region Public Properties

        public MatsDocumentContentOptions Options => options;
        #endregion
    }

    /// <summary>
    /// Paginator with header/footer.
    /// @internal
    /// </summary>
    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal sealed class HeaderedPaginator : TextPaginator
    {
        #region Constants and Fields

        /// <summary>
        /// Supplies the GeneralInfo that is read again each time a page header is written.
        /// </summary>
        private readonly MatsReportingModel model;
        #endregion

        #region Constructors and Destructor

        public HeaderedPaginator(int pageSize, MatsReportingModel model, ITextReportSink textReportSink)
            : base(pageSize, textReportSink) { this.model = model; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Writes three header lines ahead of the base header. Line one is the product name with
        /// the page label right-aligned, line two the licensee with the date, and line three the
        /// compacted file path with the time. Each line is padded to LineWidth so that its
        /// right-hand text ends in the last column.
        /// </summary>
        protected override void WritePageHeader(int pageNumber)
        {
            var generalInfo = model.GeneralInfo;

            var productAndVersion = $"MELDAZA - {generalInfo.ProductAndVersion}";
            var pageText          = pageNumber.ToString(CultureInfo.InvariantCulture);
            // Builds a page label eight characters wide for page numbers of up to four digits.
            // Page 7 gives "Page" padded to 7 plus "7", which is "Page   7". Page 123 gives "Page
            // " plus "123". Numbers with more digits make the label longer than eight characters.
            pageText = "Page".PadRight(8 - pageText.Length) + pageText;
            // The product text is padded to LineWidth minus the label length, so the label ends
            // exactly at LineWidth. A product text longer than that pushes the label past the line
            // width.
            WriteLine(productAndVersion.PadRight(LineWidth - pageText.Length) + pageText, false);

            // A trial licence replaces the licensed-to text with the locking code and the user
            // name. The same rule is used for the footer of the Word report.
            var licenseeText = string.Format(Localization.StringLicensedTo0LicenseID1, generalInfo.LicenseeName, generalInfo.LicenseId);
            if (generalInfo.IsTrial)
                licenseeText = "Trial. Locking code: " + generalInfo.LockingCode + ", User: " + generalInfo.LicenseeName;
            // The date uses the current culture's short date pattern, and the time below uses the
            // short time pattern. Both are read from the clock each time a header is written, so
            // pages can show different times.
            var dateText = DateTime.Now.ToString("d", CultureInfo.CurrentCulture);
            WriteLine(licenseeText.PadRight(LineWidth - dateText.Length) + dateText, false);

            var timeText = DateTime.Now.ToString(@"t");
            // The path is compacted to LineWidth minus the time length minus 2, which leaves at
            // least two spaces before the right-aligned time.
            WriteLine(LayoutHelper.CompactPath(generalInfo.FileName, LineWidth - timeText.Length - 2)
                    .PadRight(LineWidth - timeText.Length) + timeText, false);

            // The base header is written after the three custom lines.
            base.WritePageHeader(pageNumber);
        }
        #endregion
    }

    /// <summary>
    /// Paginator target of the document context.
    /// @internal
    /// </summary>
    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal sealed class MatsTextReportGenerator : PrintLayoutCalculator
    {
        #region Constructors and Destructor

        public MatsTextReportGenerator(MatsDocumentContentOptions options, MatsReportingModel model, IMatsReporterSettingsManager settings,
                      bool renderXmlTestTags, ITextReportSink textReportSink)
            : base(renderXmlTestTags)
        {
            // The paginator gets DefaultNumberOfLines as its page size, and the XML test-tag
            // setting is applied to it. ProductAndVersion is passed as the program name that
            // CoverPageRenderer centres on the cover.
            var documentContext = new MatsDocumentContext(new HeaderedPaginator(DefaultNumberOfLines, model, textReportSink) {WriteXmlTestTags = renderXmlTestTags}, options.SplitLongTables, model.GeneralInfo.ProductAndVersion, options);
            // The cover renderer shares documentContext with the paginator, so the cover and the
            // report pages are written into the same paginated output.
            var wordReportDefinition = new MatsPagedReportDefinition(new ReportPageContext(new CoverPageRenderer(documentContext), options, model, settings, renderXmlTestTags));
            Initialize(documentContext, wordReportDefinition);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Saving hands the stream straight to the paginator, which holds all of the written text.
        /// </summary>
        protected override void Save(Stream stream) { DocumentContext.Paginator.Save(stream); }

        #endregion
    }

    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal sealed class CoverPageBuilder : WordContentRenderer
    {
        #region Constants and Fields

        /// <summary>
        /// Supplies the model, the options, the print options and the bookmark names used by the
        /// drawing methods.
        /// </summary>
        private readonly ReportBuildContext buildContext;

        private int diagramsCounter;

        /// <summary>
        /// Black is applied as the builder font colour and passed to ApplyFontColor for both the
        /// header and the footer.
        /// </summary>
        private readonly Color fontColor = Color.Black;
        #endregion

        #region Constructors and Destructor

        public CoverPageBuilder(ReportBuildContext context)
            : base(context) { buildContext = context; }
        #endregion

        #region Public Properties

        public int DiagramsCounter
        {
            get => diagramsCounter;
            set => diagramsCounter = value;
        }

        protected MatsReportingModel Model => buildContext.Model;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Draws the header, then the optional image, then the first-page footer, in that order.
        /// The row and paragraph formatting is cleared afterwards so that the centred and justified
        /// alignment set here does not carry over to the content that follows.
        /// </summary>
        public override void RenderDocument()
        {
            // Calls the builder's PushFont before any cover text is drawn.
            Builder.PushFont();
            DrawCoverHeader();
            DrawCoverImage();
            DrawCoverFooter();
            Builder.RowFormat.ClearFormatting();
            Builder.ParagraphFormat.ClearFormatting();
        }
        #endregion

        #region Methods

        protected override void RenderBody() { }

        #region Cover page drawing

        private void DrawCoverHeader()
        {
            Builder.ParagraphFormat.Alignment = ParagraphAlignment.Center;
            AppendEmptyLines(7);

            DrawCover(buildContext.Options.CoverContents.BookmarkName, " ");
            DrawCover(buildContext.Options.Cover.BookmarkName,         " ");

            // The logo is inserted at a fixed width and height in points, independent of the page
            // size.
            Builder.InsertImage(MatsReporterGraphics.MatsLogo, 195.85, 65.25);

            AppendEmptyLines(1);

            // Content text uses the font size from the print options, not the size of the logo
            // paragraph.
            Builder.Font.Size = buildContext.PrintOptions.FontInfo.ContentFontSize;
            Builder.Font.Color = fontColor;
            ApplyFontColor(fontColor);
            AppendEmptyLines(1);

            // The product name is appended with no explicit alignment, while the three lines after
            // it pass Center explicitly.
            AppendText(Model.GeneralInfo.ProductAndVersion, StyleIdentifier.Normal, null, null, null);
            AppendText("A Computer Program for Analysis and Design of Foundation Mats, Combined Footings, and Slabs on Grade", StyleIdentifier.Normal, ParagraphAlignment.Center, null, null);
            AppendText(MatsGlobalInfo.Copyright, StyleIdentifier.Normal, ParagraphAlignment.Center, null, null);
            AppendText(Localization.StringAllRightsReserved, StyleIdentifier.Normal, ParagraphAlignment.Center, null, null);

            AppendEmptyLines(1);
            ApplyFontColor(fontColor);
        }

        /// <summary>
        /// Adds the model's cover image only when it carries data. The image is scaled to fit a
        /// reduced box inside the page margins and is centred inline.
        /// </summary>
        private void DrawCoverImage()
        {
            // A missing image or missing image data returns before any empty lines are added, so
            // the footer layout does not depend on an image being present.
            if (Model.CoverPageImage?.Data == null)
                return;

            AppendEmptyLines(8);
            var img           = Image.FromStream(new MemoryStream(Model.CoverPageImage.Data));
            var pageSetup     = Builder.PageSetup;
            // Available width is the page width minus the left and right margins. Available height
            // also subtracts the fixed upper and lower reserves, which keeps space for the text
            // above and below the image.
            var maxImageWidth = pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin;
            const int upperMargin   = 72;
            const int lowerMargin   = 288;
            var       maxImageHeight= pageSetup.PageHeight - pageSetup.TopMargin - pageSetup.BottomMargin - upperMargin - lowerMargin;
            // Both limits are scaled by 0.78. On a 612 × 792 point page with 72-point margins, the
            // width is 468 × 0.78 = 365.04 and the height is (792 − 144 − 72 − 288) × 0.78 = 288 ×
            // 0.78 = 224.64.
            const double sizeReductionFactor= .78;
            maxImageWidth  *= sizeReductionFactor;
            maxImageHeight *= sizeReductionFactor;

            // The box and the image's pixel size are passed to DesktopSizeHelper.Fit, and its
            // result gives the size at which the image is inserted.
            var imageSize = DesktopSizeHelper.Fit(new Size(maxImageWidth, maxImageHeight), new Size(img.Width, img.Height));
            var shape     = Builder.InsertImage(img, imageSize.Width, imageSize.Height);
            // Visually center the image that's located just above the lower part of the cover page.
            Builder.ParagraphFormat.Alignment = ParagraphAlignment.Center;

            // An inline wrap with the aspect ratio locked keeps the image inside the paragraph
            // flow, so the centred paragraph alignment governs where it sits.
            shape.WrapType            = WrapType.Inline;
            shape.AspectRatioLocked   = true;
            shape.AllowOverlap        = false;
            shape.HorizontalAlignment = HorizontalAlignment.Center;
            shape.VerticalAlignment   = VerticalAlignment.Center;

            // Ends the image's paragraph, so text that follows starts on a new line below the
            // image.
            Builder.InsertBreak(BreakType.ParagraphBreak);
        }

        /// <summary>
        /// Fills the first-page footer with a small logo, the disclaimer and the licensed-to text.
        /// The builder then returns to the end of the body.
        /// </summary>
        private void DrawCoverFooter()
        {
            // FooterFirst is used only when the section has a different first-page header and
            // footer. BuildDocument turns that on when the cover is included.
            Builder.MoveToHeaderFooter(HeaderFooterType.FooterFirst);
            Builder.ParagraphFormat.Alignment = ParagraphAlignment.Justify;
            Builder.Font.Size                 = 7;

            // Insert the small version of the MeldaZa logo at the lower right corner of the footer.
            Builder.ParagraphFormat.Alignment = ParagraphAlignment.Right;
            // Logo size is given in inches and converted to points for InsertImage.
            Builder.InsertImage(MatsReporterGraphics.MeldaZaLogo, ConvertUtil.InchToPoint(.79), ConvertUtil.InchToPoint(.19));
            Builder.Writeln();
            ApplyFontColor(fontColor);

            var generalInfo = Model.GeneralInfo;
            // The disclaimer and the licensed-to text form one justified paragraph. Unlike the
            // page footer in BuildDocument, this footer has no trial override.
            AppendText(
                       "Licensee stated above acknowledges that MELDAZA (SP) is not and cannot be responsible for either the accuracy or adequacy of the material supplied as input for processing by the telveVo computer program. Furthermore, MELDAZA neither makes any warranty expressed nor implied with respect to the correctness of the output prepared by the telveVo program. Although MELDAZA has endeavored to produce telveVo error free the program is not and cannot be certified infallible. The final and only responsibility for analysis, design and engineering documents is the licensee's. Accordingly, MELDAZA disclaims all responsibility in contract, negligence or other tort for any analysis, design or engineering documents prepared in connection with the use of the telveVo program. " +
                        string.Format(CultureInfo.CurrentCulture, Localization.StringLicensedTo0LicenseID1, generalInfo.LicenseeName,
                                      generalInfo.LicenseId), StyleIdentifier.Normal, ParagraphAlignment.Justify, null, null);
            // Moves the builder out of the footer. Without this step, content rendered after the
            // cover would be written into the first-page footer.
            Builder.MoveToDocumentEnd();
        }
        #endregion

        #endregion
    }

    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal sealed class ReportBuildContext : WordDocumentContext
    {
        #region Constructors and Destructor

        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="model"/> or <paramref name="options"/> is null.
        /// </exception>
        public ReportBuildContext(MatsReportingModel model, MatsDocumentContentOptions options)
        {
            // Both arguments are checked here, so Model and Options are never null once this
            // object exists.
            Model = model ?? throw new ArgumentNullException(nameof(model));
            Options = options ?? throw new ArgumentNullException(nameof(options));
        }
        #endregion

        #region Public Properties

        public MatsReportingModel Model { get; }

        public MatsDocumentContentOptions Options { get; }
        #endregion
    }

    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal sealed class MatsPdfReportGenerator : WordPdfReportGeneratorCore
    {
        #region Constants and Fields

        /// <summary>
        /// Read during BuildDocument to decide whether the first page gets its own header and
        /// footer.
        /// </summary>
        private readonly MatsDocumentContentOptions options;

        private readonly ReportBuildContext buildContext;

        /// <summary>
        /// Backing field for UpdateRelatedFields, which the constructor sets to true.
        /// </summary>
        private bool updateRelatedFields;
        
        private readonly MatsReportingModel model;
        #endregion

        #region Constructors and Destructor

        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="options"/> or <paramref name="model"/> is null.
        /// </exception>
        public MatsPdfReportGenerator(MatsDocumentContentOptions options, IMatsReporterSettingsManager settings,
                   MatsReportingModel model)
        {
            this.options   = options ?? throw new ArgumentNullException(nameof(options));
            this.model = model ?? throw new ArgumentNullException(nameof(model));
            // Copies the cover inclusion, table-of-contents inclusion, long-table splitting and
            // contents bookmark name from the options into the build context, before the cover
            // builder is created with that context.
            buildContext = new ReportBuildContext(model, options)
                  {IncludeCover = options.Cover.IsIncluded(), IncludeTableOfContents = options.Contents.IsIncluded(), SplitLongTables = options.SplitLongTables, TableOfContentsBookmarkName = options.Contents.BookmarkName};

            // Passes false for the XML test-tag flag, whereas the text generator passes its own
            // setting.
            var wordReportDefinition = new MatsPagedReportDefinition(new ReportPageContext(new CoverPageBuilder(buildContext), options, model, settings, false));
            Initialize(buildContext, wordReportDefinition);
            // Fields are updated by default. A caller must clear this property before building to
            // skip the update.
            UpdateRelatedFields = true;
        }
        #endregion

        #region Public Properties

        public bool UpdateRelatedFields
        {
            get => updateRelatedFields;
            set => updateRelatedFields = value;
        }

        private MatsReportingModel Model => model;
        #endregion

        #region Methods

        /// <summary>
        /// Requires a non-null definition. Document properties are set first, then the header and
        /// footer, then each page section in order, and finally the optional field update.
        /// </summary>
        protected override void BuildDocument(ReportSections.ReportDefinitionBase definition)
        {
            if (definition == null)
                throw new ArgumentNullException(nameof(definition));

            SetDocumentProperties();
            // When the cover is included, the first page uses separate header and footer slots,
            // which CoverPageBuilder fills with its own footer.
            Builder.CurrentSection.PageSetup.DifferentFirstPageHeaderFooter = options.Cover.IsIncluded();
            var generalInfo = Model.GeneralInfo;
            var header      = $"MELDAZA - {generalInfo.ProductAndVersion}";
            // Header and footer text follow the same rules as the text report's page header,
            // including the trial replacement of the licensed-to text.
            var footer = string.Format(Localization.StringLicensedTo0LicenseID1, generalInfo.LicenseeName, generalInfo.LicenseId);

            if (generalInfo.IsTrial)
                footer = "Trial. Locking code: " + generalInfo.LockingCode + ", User: " + generalInfo.LicenseeName;
            var reportFilePath = generalInfo.FileName;

            HeaderFooterBuilder.WriteHeaderFooter(Builder, DocumentContext.PrintOptions, header, footer, reportFilePath);
            // Sections are rendered in the order that definition.Pages returns them.
            foreach (ReportSections.SectionBase pageSection in definition.Pages)
                pageSection.Render();
            EnsureContentSectionsTypeAndPageNumberRestart();
            // Only the first page section's fields are updated. FirstOrDefault returns null when
            // there are no pages, and the null-conditional operator then skips the call.
            if (UpdateRelatedFields)
                Enumerable.FirstOrDefault(definition.Pages)?.UpdateFields();
        }

        /// <summary>
        /// Each property is set only when its source is not blank, so blank values never overwrite
        /// the document's existing properties.
        /// </summary>
        private void SetDocumentProperties()
        {
            if (!string.IsNullOrWhiteSpace(Environment.UserName))
                buildContext.Document.BuiltInDocumentProperties.Author = Environment.UserName;
            if (!string.IsNullOrWhiteSpace(Model.GeneralInfo.ProductAndVersion))
                buildContext.Document.BuiltInDocumentProperties.NameOfApplication = Model.GeneralInfo.ProductAndVersion;
        }
        #endregion
    }
}
namespace ReportValidation
{
    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal static class ValidationHelpers
    {
        #region Methods

        /// <summary>
        /// Returns false for NaN and for both infinities, and true for every other double,
        /// including zero and negative values.
        /// </summary>
        public static bool IsFiniteNumber(double value) { return !double.IsNaN(value) && !double.IsInfinity(value); }

        /// <summary>
        /// Can only clear isValid and never set it back to true, so the return value reflects the
        /// caller's earlier state as well as this check. Blank text fails here, and whitespace-only
        /// text counts as blank.
        /// </summary>
        public static bool ValidateRequiredUnique(object value, Func<string, bool> isUniqueName, ref bool isValid, ref string errorMessage)
        {
            var stringValue = (string)value;

            if (string.IsNullOrWhiteSpace(stringValue))
            {
                errorMessage = Strings.StringTheValueXCannotBeNullOrEmpty.FormatText(Strings.StringLabel)
                                      .Dot();
                isValid = false;
            }

            // The uniqueness check runs even after the blank check has failed. When both checks
            // fail, the uniqueness message replaces the blank message because it is assigned last.
            // A null isUniqueName skips this check.
            if (isUniqueName != null && !isUniqueName(stringValue))
            {
                errorMessage = Strings.StringLabelIsNotUnique.Dot();
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so whitespace-only text such as "  " passes here, unlike
        /// ValidateRequiredUnique. The validationName fills the message placeholder.
        /// </summary>
        public static bool ValidateRequired(object value, string validationName, ref bool isValid, ref string errorMessage)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                errorMessage =
                    Strings.StringTheValueXCannotBeNullOrEmpty.FormatText(validationName).Dot();
                isValid = false;
            }

            return isValid;
        }

        public static bool ValidateBoolean(object value, ref bool isValid, ref string errorMessage)
        {
            // The value's ToString result is parsed with bool.TryParse, which accepts "true" or
            // "false" in any letter case. "1", "yes" and null all fail with the format message.
            if (value == null || !bool.TryParse(value.ToString(), out _))
            {
                errorMessage = Strings.StringTheInputStringWasNotInCorrectFormat.Dot();
                isValid = false;
            }

            return isValid;
        }

        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="colorParser"/> is null.
        /// </exception>
        public static bool ValidateColor(object value, Func<string, object> colorParser, ref bool isValid, ref string errorMessage)
        {
            // A null parser throws before the try block and is not turned into a validation
            // message.
            if (colorParser == null)
                throw new ArgumentNullException(nameof(colorParser));
            
            try
            {
                // A null value fails with the blank-label message. Otherwise the parser is called
                // only to see whether it throws, and its return value is ignored.
                if (value == null)
                {
                    errorMessage = Strings.StringTheValueXCannotBeNullOrEmpty.FormatText(Strings.StringLabel)
                                          .Dot();
                    isValid = false;
                }
                else
                    colorParser(value.ToString());
            }
            catch 
            {
                // Any exception raised inside the try block counts as a wrongly formatted colour.
                errorMessage = Strings.StringTheInputStringWasNotInCorrectFormat.Dot();
                isValid = false;
            }

            return isValid;
        }
        #endregion
    }

    /// <remarks>
    /// This class or its members may be modified or even removed at any time without notice
    /// </remarks>
    internal static class UnitValueValidator
    {
        #region Methods

        /// <summary>
        /// In this method validate the parameters against its specified unit and validation
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="unit"></param>
        /// <param name="formatProvider"></param>
        /// <param name="value"></param>
        /// <param name="validation"></param>
        /// <param name="isValid"></param>
        /// <param name="errorMessage"></param>
        /// <param name="result"></param>
        /// <returns>
        /// Returns <see cref="bool"/> indicating if all parameters are valid.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="attribute"/> or <paramref name="unit"/> is null.
        /// </exception>
        public static bool Validate(DefinitionAttribute attribute, Unit unit, IFormatProvider formatProvider,
                                           object value, IValidator validation, ref bool isValid,
                                           ref string errorMessage, out double result)
        {
            if (attribute == null)
                throw new ArgumentNullException(nameof(attribute));
            if (unit == null)
                throw new ArgumentNullException(nameof(unit));

            // The value's ToString result is parsed with NumberStyles.Any in the given format
            // provider, which also allows thousands separators, currency symbols and exponents.
            // Under the invariant culture, "1,250.5" parses to 1250.5.
            if (value != null && double.TryParse(value.ToString(), NumberStyles.Any, formatProvider, out result))
            {
                // A null validator, or a null result from it, leaves isValid and errorMessage
                // unchanged. Only an explicit IsValid of false records a failure.
                var validationResult = validation?.Validate(unit.UnitValueFormatter, result, unit.UnitSymbol.SquareFormattedSymbol);
                if (validationResult?.IsValid == false)
                {
                    isValid = validationResult.IsValid;
                    errorMessage = validationResult.ErrorMessage;
                }
            }
            else
            {
                // A null or unparsable value sets the format message and clears isValid. The out
                // result is set to 0.0 so that it always holds a value.
                errorMessage = Strings.StringTheInputStringWasNotInCorrectFormat
                    .Dot();
                isValid = false;
                result = 0.0;
            }

            return isValid;
        }

        /// <summary>
        /// Same checks as the overload above, for callers that only need the flag and the message
        /// and not the parsed number.
        /// </summary>
        public static bool Validate(DefinitionAttribute attribute, Unit unit, IFormatProvider formatProvider,
                                           object value, IValidator validation, ref bool isValid,
                                           ref string errorMessage)
            => Validate(attribute, unit, formatProvider, value, validation, ref isValid, ref errorMessage, out _);
        #endregion
    }
}
