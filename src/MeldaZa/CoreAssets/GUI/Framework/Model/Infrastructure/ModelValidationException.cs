/*
 * Exception for model validation failures, with the usual four constructors; the class is marked
 * Serializable and keeps the protected serialization constructor so instances can be rebuilt from
 * serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    [Serializable]
    public sealed class ModelValidationException : Exception
    {
        #region Constructors

        public ModelValidationException()
        {
        }

        public ModelValidationException(string message)
            : base(message)
        {
        }

        public ModelValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ModelValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion Constructors
    }
}
