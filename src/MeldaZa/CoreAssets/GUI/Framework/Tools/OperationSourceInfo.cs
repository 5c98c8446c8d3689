using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    /// <summary>
    /// Provides information for the source of an operation.
    /// </summary>  
    public sealed class OperationSourceInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OperationSourceInfo"/> class.
        /// </summary>
        public OperationSourceInfo()
        {
            CallerInfo = string.Empty;
            FilePath = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationSourceInfo"/> class.
        /// </summary>
        /// <param name="callerInfo">
        /// A description for the source of the operation.
        /// </param>
        public OperationSourceInfo(string callerInfo)
        {
            // Null, empty or whitespace-only caller info is stored as an empty string, so no
            // constructor leaves CallerInfo null.
            CallerInfo = string.IsNullOrWhiteSpace(callerInfo) ? string.Empty : callerInfo;
            FilePath = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationSourceInfo"/> class.
        /// </summary>
        /// <param name="callerInfo">
        /// A description for the source of the operation.
        /// </param> 
        /// <param name="filePath">
        /// The path of the source file which invoked the operation.
        /// </param>
        public OperationSourceInfo(
            string callerInfo,
            string filePath)
        {
            CallerInfo = string.IsNullOrWhiteSpace(callerInfo) ? string.Empty : callerInfo;
            FilePath = string.IsNullOrWhiteSpace(filePath) ? string.Empty : filePath;
        }

        /// <summary>
        /// A description for the source of the operation.
        /// </summary>
        public string CallerInfo
        {
            // The public setter skips that normalization, so null or whitespace can still be
            // assigned after construction.
            get;
            set;
        }

        /// <summary>
        /// The path of the source file which invoked the operation.
        /// </summary>
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="string"/> to <see cref="OperationSourceInfo"/>.
        /// </summary>
        /// <param name="callerInfo">
        /// A description for the source of the operation.
        /// </param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator OperationSourceInfo(string callerInfo)
        {
            // Lets a plain string be passed where OperationSourceInfo is expected. A null string
            // still gives an instance with empty caller info, not a null reference.
            return new OperationSourceInfo(callerInfo);
        }
    }

    /// <summary>
    /// Provides extension methods for the <see cref="OperationSourceInfo"/> class.
    /// </summary>    
    public static class OperationSourceInfoExtensions
    {
        /// <summary>
        /// Gets a new instance of the <see cref="OperationSourceInfo"/> class by specifying the current application name for caller info.
        /// </summary>
        /// <returns>
        /// The result of the operation.
        /// </returns>
        /// <param name="infoProvider">
        /// The <see cref="IApplicationInfoProvider"/> object which provides the caller info for the operation. Cannot be <c>null</c>.
        /// </param>
        public static OperationSourceInfo AppInfo(
            this IApplicationInfoProvider infoProvider)
        {
            // Extension methods can be called on a null receiver, so the null check has to be done
            // here explicitly.
            if (infoProvider == null) {
                throw new ArgumentNullException(nameof(infoProvider));
            }

            // A blank application name ends up as empty caller info, and FilePath stays empty.
            return new OperationSourceInfo(infoProvider.ApplicationName);
        }
    }
}
