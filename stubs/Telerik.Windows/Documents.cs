// Stand-in for Telerik.Windows.Documents.Fixed (the PDF viewer) and the other Telerik namespaces the code imports:
// a plain WPF control with the members the code uses; it shows no document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Documents.Fixed.Model
{
    public class RadFixedPage
    {
        public int PageNo { get; set; }

        public double ActualHeight { get; set; } = double.NaN;
    }

    public class RadFixedDocument
    {
        public IList<RadFixedPage> Pages { get; } = new List<RadFixedPage>();
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Navigation
{
    public class Location
    {
        public Telerik.Windows.Documents.Fixed.Model.RadFixedPage Page { get; set; }

        public double? Top { get; set; }
    }
}

namespace Telerik.Windows.Documents.Fixed
{
    using Telerik.Windows.Documents.Fixed.Model;

    public class DocumentChangedEventArgs : EventArgs
    {
        public DocumentChangedEventArgs(RadFixedDocument newDocument)
        {
            NewDocument = newDocument;
        }

        public RadFixedDocument NewDocument { get; }
    }

    /// <summary>The source of the PDF shown by the viewer, made from the stream of the document (which the stand-in does not read).</summary>
    public class PdfDocumentSource
    {
        public PdfDocumentSource(Stream stream) { }
    }
}

namespace Telerik.Windows.Documents.Fixed.UI
{
    using Telerik.Windows.Documents.Fixed;
    using Telerik.Windows.Documents.Fixed.Model;
    using Telerik.Windows.Documents.Fixed.Model.Navigation;
    using Telerik.Windows.Controls;

    public enum ScaleMode
    {
        Normal,
        FitToWidth,
        FitToPage
    }

    public interface IFixedDocumentPresenter
    {
    }

    public class FixedDocumentViewerCommandDescriptor
    {
        public FixedDocumentViewerCommandDescriptor(ICommand command)
        {
            Command = command;
        }

        public ICommand Command { get; }
    }

    public class FixedDocumentViewerCommandDescriptors
    {
        public FixedDocumentViewerCommandDescriptors(RadPdfViewer viewer)
        {
            FitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor =
                new FixedDocumentViewerCommandDescriptor(new Telerik.Windows.Controls.DelegateCommand(p => viewer.ScaleMode = ScaleMode.FitToPage));
            FitToWidthFixedDocumentPagesPresenterCommandDescriptor =
                new FixedDocumentViewerCommandDescriptor(new Telerik.Windows.Controls.DelegateCommand(p => viewer.ScaleMode = ScaleMode.FitToWidth));
        }

        public FixedDocumentViewerCommandDescriptor FitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor { get; }

        public FixedDocumentViewerCommandDescriptor FitToWidthFixedDocumentPagesPresenterCommandDescriptor { get; }
    }
}

namespace Telerik.Windows.Controls
{
    using Telerik.Windows.Documents.Fixed;
    using Telerik.Windows.Documents.Fixed.Model;
    using Telerik.Windows.Documents.Fixed.Model.Navigation;
    using Telerik.Windows.Documents.Fixed.UI;

    /// <summary>Plain stand-in of the PDF viewer: it keeps its document, source and scale but draws nothing.</summary>
    public class RadPdfViewer : Control
    {
        private RadFixedDocument document;
        private ScaleMode scaleMode;

        public RadPdfViewer()
        {
            CommandDescriptors = new FixedDocumentViewerCommandDescriptors(this);
        }

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        public event EventHandler ScaleModeChanged;

        public FixedDocumentViewerCommandDescriptors CommandDescriptors { get; }

        public IFixedDocumentPresenter FixedDocumentPresenter { get; set; }

        public double ScaleFactor { get; set; } = 1;

        public ScaleMode ScaleMode
        {
            get => scaleMode;
            set
            {
                scaleMode = value;
                ScaleModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public RadFixedDocument Document
        {
            get => document;
            set
            {
                document = value;
                DocumentChanged?.Invoke(this, new DocumentChangedEventArgs(value));
            }
        }

        /// <summary>As the real viewer's, a dependency property, so that a view can bind it.</summary>
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(
            nameof(DocumentSource), typeof(PdfDocumentSource), typeof(RadPdfViewer),
            new PropertyMetadata(null, (d, e) => ((RadPdfViewer)d).Document = e.NewValue == null ? null : new RadFixedDocument()));

        /// <summary>
        /// Setting a source gives Document a new RadFixedDocument with no pages, and null gives
        /// null; the real viewer imports the PDF's pages from the source.
        /// </summary>
        public PdfDocumentSource DocumentSource
        {
            get => (PdfDocumentSource)GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        /// <summary>
        /// The name is ignored and the single FixedDocumentPresenter is returned, whereas the real
        /// viewer looks up the presenter registered under that name.
        /// </summary>
        public IFixedDocumentPresenter GetRegisteredPresenter(string presenterName) => FixedDocumentPresenter;

        /// <summary>
        /// Does nothing in this stub, unlike the real viewer, which brings the given page into
        /// view.
        /// </summary>
        public void GoToPage(int pageNo) { }

        /// <summary>
        /// Does nothing here, while the real viewer scrolls to the given location.
        /// </summary>
        public void GoToDestination(Location location) { }
    }
}

namespace Telerik.Windows.Controls.Animation
{
    public static class AnimationManager
    {
        public static bool IsGlobalAnimationEnabled { get; set; } = true;
    }
}

namespace Telerik.Windows.Controls.TreeView
{
    public enum DropPosition { }
}

namespace Telerik.Windows.Controls.RibbonView
{
    public enum RibbonGroupVariant { }
}

namespace Telerik.Windows.Documents.Spreadsheet.Expressions.Functions
{
    public abstract class FunctionBase { }
}
