/*
 * Exposes the base container setup through IDependencyResolver, making instance registration
 * public and resolving by type.
 */
using SimpleInjector;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.Products.Mats.Core.Application;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    internal sealed class ProxyDependencyResolver : DependencyResolverBase, IDependencyResolver
    {
        public void RegisterInstance<TService>(TService instance) where TService : class
        {
            Container.RegisterInstance(typeof(TService), instance);
        }

        public T Resolve<T>()
        {
            // T has no class constraint here, so the non-generic GetInstance is called and its
            // result is cast.
            return (T)Container.GetInstance(typeof(T));
        }
        
        /// <summary>
        /// The name is ignored, and resolution goes by T alone.
        /// </summary>
        public T Resolve<T>(string name)
        {
            return Resolve<T>();
        }
    }
}
