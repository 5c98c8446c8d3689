namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    public interface ISystemInfoService
    {
        bool IsAMDProcessor();
    }
}
