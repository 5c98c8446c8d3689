using MeldaZa.CoreAssets.DataExchange.ExternFormat;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataExchange
{
    public static class ExternFormatExtensions
    {
        /// <summary>
        /// The plan position of the point; Z is dropped.
        /// </summary>
        public static Point AsAppPoint(this IPoint point) => new Point(point.X, point.Y);
    }
}
