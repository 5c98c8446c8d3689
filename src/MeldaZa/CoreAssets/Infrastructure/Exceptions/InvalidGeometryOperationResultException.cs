/*
 * Represents a geometry operation whose result is invalid. Defaults are a two-sentence localized
 * message, ErrorType.InvalidUserData and ErrorNumber.InvalidGeometryOperationResult. Fuller
 * overloads let callers override the codes and wrap an inner exception.
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using System;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    public sealed class InvalidGeometryOperationResultException : BaseException
    {
        /// <summary>
        /// The default text joins two localized sentences. The first goes through Dot(true) and the
        /// second through Dot().
        /// </summary>
        public InvalidGeometryOperationResultException(string trackingGuid, Component throwingComponent) : this(Strings.StringTheGeometryOperationResultIsNotValid.Dot(true) + Strings.StringTheResultingPolygonIsNotValid.Dot(), trackingGuid, throwingComponent)
        {
        }

        /// <summary>
        /// A caller-supplied message still gets the fixed InvalidUserData type and
        /// InvalidGeometryOperationResult number.
        /// </summary>
        public InvalidGeometryOperationResultException(string message, string trackingGuid, Component throwingComponent) : base(message, trackingGuid, throwingComponent, ErrorType.InvalidUserData, ErrorNumber.InvalidGeometryOperationResult)
        {
        }

        public InvalidGeometryOperationResultException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber) : base(message, trackingGuid, throwingComponent, errorType, errorNumber)
        {
        }

        public InvalidGeometryOperationResultException(string message, string trackingGuid, Component throwingComponent, ErrorType errorType, ErrorNumber errorNumber, Exception innerException) : base(message, trackingGuid, throwingComponent, errorType, errorNumber, innerException)
        {
        }
    }
}
