/*
 * Wraps one required image as a report option, usable with or without a parent option. Both
 * constructors enable the option and reject a null image.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting
{
    public sealed class MatsScreenshotOption : Option
    {
        private readonly ReporterImageData _image;

        public MatsScreenshotOption (ReporterImageData image, string bookmarkname = null) : base(bookmarkname)
        {
            IsEnabled = true;
            // The null check throws before the field is assigned, so Image never returns null.
            _image = image ?? throw new ArgumentNullException(nameof(image));
        }
        public MatsScreenshotOption(ReporterImageData image, Option parent, string bookmarkName = null) : base(parent, bookmarkName)
        {
            IsEnabled = true;
            _image = image ?? throw new ArgumentNullException(nameof(image));
        }
        public ReporterImageData Image => _image;
    }
}
