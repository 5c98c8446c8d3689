/*
 * Configuration for a file appender: the level list kept by the base class plus the target file
 * name. Both constructors that take arguments first validate the levels in the base constructor,
 * then require a file name that is not null, empty or whitespace.
 */
using System.Runtime.Serialization;
using log4net.Core;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Logger
{
    [DataContract]
    public sealed class FileAppenderConfiguration : AppenderConfigurationBase
    {
        /// <summary>
        /// Leaves FileName null and Levels empty.
        /// </summary>
        public FileAppenderConfiguration()
        { }

        public FileAppenderConfiguration(string fileName, System.Collections.Generic.IEnumerable<LoggingLevel> loggingLevels) : base(loggingLevels)
        {
            ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(fileName, "fileName", Component.Logger, "{835701FE-B250-4E9D-B191-1F68098ED713}");

            FileName = fileName;
        }

        public FileAppenderConfiguration(string fileName, params LoggingLevel[] loggingLevels)
            : base(loggingLevels)
        {
        ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(fileName, "fileName", Component.Logger, "{824D6804-6A78-49AB-B556-023C7C13BC45}");

            FileName = fileName;
        }

        [DataMember]
        public string FileName { get; private set; }
    }
}
