using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Implements <see cref="IDependencyResolver"/> methods.
    /// </summary>
    public sealed class DependencyResolver : IDependencyResolver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyResolver"/> class.
        /// </summary>
        /// <param name="iocContainer">The ioc container.</param>
        /// <exception cref="System.ArgumentNullException">Is thrown if iocContainer is null.</exception>
        public DependencyResolver(IIocContainer iocContainer)
        {
            // All resolves are delegated to the given container, and this class never disposes it.
            ValidationHelper.IsNotNull(iocContainer, nameof(iocContainer), Component.GUIFramework, "{C3E255D7-3FE6-4484-9F13-BEB765ECA353}");
            this.iocContainer = iocContainer;
        }

        /// <summary>
        /// Resolves instance of desired type using default name of registration.
        /// </summary>
        /// <typeparam name="T">Desirable type.</typeparam>
        /// <returns>Returns resulting object.</returns>
        public T Resolve<T>()
        {
            // Resolve uses the default unnamed registration; how unregistered types are handled is
            // left to the container.
            return iocContainer.Resolve<T>();
        }

        /// <summary>
        /// Resolves instance of desired type using specified name of registration.
        /// </summary>
        /// <typeparam name="T">Desirable type.</typeparam>
        /// <param name="name">The name of registration.</param>
        /// <returns>Returns resulting object.</returns>
        public T Resolve<T>(string name)
        {
            return iocContainer.Resolve<T>(name);
        }


        private readonly IIocContainer iocContainer;
    }
}
