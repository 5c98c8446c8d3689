/*
 * Raised when a mesh is too large: either the element array cannot be allocated or an element id
 * passes AnalyticalModel.MaxSupportedNumberOfElements.
 */
using System;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    [Serializable]
    public sealed class AnalyticalModelException : Exception
    {
        public AnalyticalModelException()
        {
        }

        public AnalyticalModelException(string message): base(message)
        {
        }

        public AnalyticalModelException(string message, Exception innerException): base(message, innerException)
        {
        }
    }
}
