/*
 * Declares how an instance of T is resolved, with or without a name.
 */
namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IDependencyResolver
    {
        T Resolve<T>();

        T Resolve<T>(string name);
    }
}
