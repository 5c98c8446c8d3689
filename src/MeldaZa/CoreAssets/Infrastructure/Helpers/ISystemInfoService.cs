/*
 * Exposes the processor vendor check as an interface instead of the static CpuInfo.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    #region interface

    public interface ISystemInfoService
    {
        bool IsAMDProcessor();
    }

    #endregion interface
}
