using System;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Storage.Input;

namespace StorageContracts
{
    /// <summary>
    /// Allows you to specify that the input storage provider should be disposed as well
    /// after calling SaveData.
    /// </summary>
    public sealed class OverwriteConfirmation : IDisposable
    {
        private readonly IInputStorageProvider inputStorageProvider;
        private readonly bool disposeInputStorageProvider;
        private readonly object providerData;

        /// <param name="providerData">
        /// This data is returned as <see cref="WriteResult.ProviderData"/> after successfully saving.
        /// </param>
        public OverwriteConfirmation(IInputStorageProvider inputStorageProvider, bool disposeInputStorageProvider, object providerData)
        {
            this.disposeInputStorageProvider = disposeInputStorageProvider;
            this.providerData = providerData;
            this.inputStorageProvider = inputStorageProvider;
        }

        public IInputStorageProvider InputStorageProvider
        {
            get { return inputStorageProvider; }
        }

        public bool DisposeInputStorageProvider
        {
            get { return disposeInputStorageProvider; }
        }

        public object ProviderData
        {
            get { return providerData; }
        }

        /// <summary>
        /// Disposes the held provider only when disposing is true and DisposeInputStorageProvider is set,
        /// so disposing this object then also ends the provider returned by InputStorageProvider.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing && disposeInputStorageProvider && inputStorageProvider != null)
            {
                inputStorageProvider.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// When IsValid is false, MainStorageModel is null.
    /// </summary>
    public sealed class ReadResult
    {
        private readonly MainStorageModel mainStorageModel;
        private readonly bool isValid;

        public ReadResult(MainStorageModel mainStorageModel, bool isValid)
        {
            this.isValid = isValid;
            this.mainStorageModel = mainStorageModel;
        }

        public MainStorageModel MainStorageModel
        {
            get { return mainStorageModel; }
        }

        public bool IsValid
        {
            get { return isValid; }
        }
    }

    /// <summary>
    /// Canceled is a single shared instance; WriteCanceled is decided by reference equality, so
    /// building a WriteResult with the public constructor never counts as canceled, even when
    /// success is false.
    /// </summary>
    public sealed class WriteResult
    {
        private readonly bool success;
        private readonly object providerData;

        /// <summary>
        /// Leaves success false and providerData null; used only for the Canceled instance.
        /// </summary>
        private WriteResult()
        {
            // Canceled
        }

        public WriteResult(bool success, object providerData)
        {
            this.providerData = providerData;
            this.success = success;
        }

        private static readonly WriteResult canceled = new WriteResult();

        public static WriteResult Canceled
        {
            get { return canceled; }
        }

        /// <summary>
        /// Is true if the user has chosen to cancel the
        /// save process while providing the chance to save
        /// in the old version (eg. when re-writing a file with unknown
        /// file versions).
        /// </summary>
        public bool WriteCanceled
        {
            get { return this == WriteResult.Canceled; }
        }

        public bool Success
        {
            get { return success; }
        }

        /// <summary>
        /// Additional return data if the write is successful.
        /// </summary>
        public object ProviderData
        {
            get { return providerData; }
        }
    }
}
