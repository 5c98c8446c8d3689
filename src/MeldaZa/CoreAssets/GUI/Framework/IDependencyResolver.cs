using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IDependencyResolver
    {
        T Resolve<T>();

        T Resolve<T>(string name);
    }
}
