/*
 * Produces report image bytes on demand from two delegates, running each on the WPF application
 * dispatcher. Data is generated once and then cached. Origin indicator data is regenerated on
 * every read, and its setter discards assignments. When a factory throws, the exception goes to
 * the error service and the read yields null.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.Products.Mats.Rendering;
using System;
using System.Windows;

namespace MeldaZa.Products.Mats.Editor.Core
{
    internal sealed class DelegateReporterImageData : ReporterImageData
    {
        private readonly IErrorsHandlingService errorsHandlingService;
        public MatsRenderOptions Options { get; } = new ();
        private readonly Func<byte[]> dataFactory;
        private readonly Func<byte[]> originFactory;
        private byte[] cachedData;

        public DelegateReporterImageData(IErrorsHandlingService errorsHandlingService, Func<byte[]> dataFactory, Func<byte[]> originFactory)
        {
            this.errorsHandlingService = errorsHandlingService;
            this.dataFactory = dataFactory;
            this.originFactory = originFactory;
        }

        /// <summary>
        /// A failed generation stores null, so the next read calls the factory again instead of
        /// keeping the failure.
        /// </summary>
        public override byte[] Data => cachedData ?? (cachedData = Generate(dataFactory));

        public override byte[] OriginIndicatorData
        {
            get => Generate(originFactory);
            // Assignments are ignored; the value always comes from originFactory.
            set { }
        }

        private byte[] Generate(Func<byte[]> factory)
        {
            // Dispatcher.Invoke blocks the caller until the delegate has run on the UI thread, so
            // the factories may touch UI objects from any calling thread.
            return Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    return factory();
                }
                catch (Exception e)
                {
                    errorsHandlingService.HandleUnexpectedException("Failed to generate image", e, "telveVo");
                    return null;
                }
            });
        }
    }
}
