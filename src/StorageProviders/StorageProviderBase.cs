/*
 * Base for storage handlers, each of which declares a single SupportedVersion and reads or writes
 * a MainStorageModel. Its static Serialize and Deserialize wrap SerializationHelper and turn its
 * failures into StorageException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using StorageContracts;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.Input;

namespace StorageProviders
{
    /// <summary>
    /// Defines the <see cref="StorageProviderBase" />
    /// </summary>
    internal abstract class StorageProviderBase : IVersionHandler
    {
        /// <summary>
        /// Forward slash used as the path separator by derived handlers, whatever the operating
        /// system uses.
        /// </summary>
        protected const string PathSeparator = "/";

        /// <summary>
        /// StorageProviderRegistry uses this value as its dictionary key, so registering two
        /// handlers with the same version throws from Dictionary.Add.
        /// </summary>
        public abstract Version SupportedVersion { get; }

        public abstract void WriteModel(IInputStorage inputStorage, MainStorageModel input);

        public abstract MainStorageModel ReadModel(IInputStorage inputStorage);

        /// <summary>
        /// The Serialize
        /// </summary>
        public static void Serialize<T>(T target, Stream stream)
            where T : class
        {
            // Any exception during serialization is caught and rethrown as StorageException with
            // the original as its inner exception, tagged XMLSerializationFailed.
            try
            {
                SerializationHelper.Serialize(target, stream);
            }
            catch (Exception exception)
            {
                throw new MeldaZa.CoreAssets.Storage.StorageException
                (
                    Strings.StringCouldNotReadTheXMLData.Dot(),
                    "{792A56EC-8F99-4B38-8A7A-CBDB258C67AB}",
                    Component.AppManager,
                    ErrorType.InvalidUserData,
                    ErrorNumber.XMLSerializationFailed,
                    exception
                );
            }
        }

        public static T Deserialize<T>(Stream stream) where T : class
        {
            // Only SerializationException is wrapped, here tagged XMLDeserializationFailed; any
            // other exception from deserializing passes to the caller unchanged.
            try
            {
                return SerializationHelper.Deserialize<T>(stream);
            }
            catch (SerializationException exception)
            {
                throw new MeldaZa.CoreAssets.Storage.StorageException
                (
                    Strings.StringCouldNotReadTheXMLData.Dot(),
                    "{D736EE4B-55F6-450C-997D-1FEE22183586}",
                    Component.AppManager,
                    ErrorType.InvalidUserData,
                    ErrorNumber.XMLDeserializationFailed,
                    exception
                );
            }
        }
    }
}
