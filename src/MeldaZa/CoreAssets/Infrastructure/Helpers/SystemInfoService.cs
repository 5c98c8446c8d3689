/*
 * Implements ISystemInfoService by delegating to CpuInfo, including its cached manufacturer
 * lookup.
 */
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    public sealed class SystemInfoService : ISystemInfoService
    {
        public bool IsAMDProcessor()
        {
            return CpuInfo.IsAMDProcessor();
        }
    }
}
