using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Reports.TableWriting;

namespace ReportSections
{
    /// <summary>What the sections of a report write with: the renderer of the format.</summary>
    public abstract class ReportWriterBase
    {
        protected ReportWriterBase(ContentRenderer renderer, bool renderXmlTestTags)
        {
            Renderer = renderer ?? throw new ArgumentNullException(nameof(renderer));
            RenderXmlTestTags = renderXmlTestTags;
        }

        public ContentRenderer Renderer { get; }

        public bool RenderXmlTestTags { get; }
    }

    /// <summary>One section of a paged or text report, rendered in the order it was added.</summary>
    public abstract class SectionBase
    {
        protected SectionBase(ReportWriterBase context)
        {
            Writer = context ?? throw new ArgumentNullException(nameof(context));
        }

        public ReportWriterBase Writer { get; }

        public ContentRenderer Renderer => Writer.Renderer;

        public virtual void Render() => Build();

        public virtual void Build()
        {
        }

        /// <summary>Writes the description lines of a section; blank lines are kept as empty lines.</summary>
        protected void RenderHeader(IEnumerable<string> lines, bool isSticky, string bookmarkName)
        {
            foreach (var line in lines ?? Enumerable.Empty<string>())
            {
                Renderer.WriteLine(line ?? string.Empty, StyleIdentifier.BodyText, ParagraphAlignment.Left);
            }
        }

        protected void WriteLines(IEnumerable<string> lines, bool isSticky, string bookmarkName) => RenderHeader(lines, isSticky, bookmarkName);

        /// <summary>Writes the section's tables.</summary>
        protected void RenderHeader(ReportElement section, string bookmarkName)
        {
            section.Write(Renderer);
            Renderer.WriteSectionTerminator(string.Empty, StyleIdentifier.BodyText, null, null, bookmarkName);
        }

        public void UpdateFields() => Renderer.UpdateFields();
    }

    /// <summary>The sections of a report in order.</summary>
    public abstract class ReportDefinitionBase
    {
        private readonly List<SectionBase> pages = new List<SectionBase>();

        public IEnumerable<SectionBase> Pages => pages;

        protected void Add(SectionBase section) => pages.Add(section ?? throw new ArgumentNullException(nameof(section)));
    }
}
