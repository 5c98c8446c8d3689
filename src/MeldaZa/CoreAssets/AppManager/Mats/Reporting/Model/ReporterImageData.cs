/*
 * Holds one report image as raw bytes, with an optional origin-indicator image, print options and
 * title, project and diagram labels. The public constructor rejects a null data array or title.
 * The protected parameterless constructor leaves both unset, so subclasses supply bytes by
 * overriding the virtual Data and OriginIndicatorData getters.
 */
using System;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model
{
    public class ReporterImageData
    {
        private readonly byte[] data;
        private byte[]? originIndicatorData;
        private PrintOptions? printOptions;
        private string title;
        private string? project;
        private string? diagram;

        public ReporterImageData(byte[] data, string title)
        {
            this.data = data ?? throw new ArgumentNullException(nameof(data));
            Title = title ?? throw new ArgumentNullException(nameof(title));
        }

        /// <summary>
        /// Leaves data null and title unset, so a subclass using it must override Data or callers
        /// read null.
        /// </summary>
        protected ReporterImageData() { }

        public virtual byte[] Data => data;

        public virtual byte[]? OriginIndicatorData
        {
            get => originIndicatorData;
            set => originIndicatorData = value;
        }

        public PrintOptions? PrintOptions
        {
            get => printOptions;
            set => printOptions = value;
        }

        public string Title
        {
            get => title;
            set => title = value;
        }

        public string? Project
        {
            get => project;
            set => project = value;
        }

        public string? Diagram
        {
            get => diagram;
            set => diagram = value;
        }
    }
}
