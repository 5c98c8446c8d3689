using System;
using System.Diagnostics.CodeAnalysis;
using Unity;
using Unity.Lifetime;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// IoC-container that is based on Unity library.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ioc")]
    public sealed class UnityIocContainer : IDisposable, IIocContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnityIocContainer"/> class.
        /// </summary>
        public UnityIocContainer()
        {
            unityContainer = new UnityContainer();
        }

        /// <summary>
        /// Registers with singleton lifetime this instance.
        /// </summary>
        /// <typeparam name="TFrom">Type of interface.</typeparam>
        /// <typeparam name="TTo">Type of class.</typeparam>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "Lifetime manager will be disposed with entire UnityContainer.")]
        public void Register<TFrom, TTo>() where TTo : TFrom
        {
            // Singleton within this container: one instance is created and reused for all resolves
            // of TFrom.
            unityContainer.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
        }

        public void RegisterPerResolve<TFrom, TTo>() where TTo : TFrom
        {
            // One instance is shared within a single resolve call graph and a new one is made for
            // each top-level Resolve.
            unityContainer.RegisterType<TFrom, TTo>(new PerResolveLifetimeManager());
        }

        /// <summary>
        /// Registers with singleton lifetime this instance using name of registration.
        /// </summary>
        /// <typeparam name="TFrom">Type of interface.</typeparam>
        /// <typeparam name="TTo">Type of class.</typeparam>
        /// <param name="name">The name of registration.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void Register<TFrom, TTo>(string name) where TTo : TFrom
        {
            // The named registration is a separate singleton from the default registration for the
            // same TFrom.
            unityContainer.RegisterType<TFrom, TTo>(name, new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Registers instance for specified type.
        /// </summary>
        /// <typeparam name="T">Type of instance.</typeparam>
        /// <param name="instance">The instance.</param>
        /// <exception cref="System.ArgumentNullException">Is thrown if instance is null.</exception>
        public void RegisterInstance<T>(T instance)
        {
            ValidationHelper.IsNotNull(instance, nameof(instance), Component.GUIFramework, "{FA5E431A-C038-4F2C-BAA4-4034AFE31E5E}");
            // Registers under the compile-time type T, not the runtime type of the instance.
            unityContainer.RegisterInstance(instance);
        }

        /// <summary>
        /// Resolves instance of desired type using default name of registration.
        /// </summary>
        /// <typeparam name="T">Desirable type.</typeparam>
        /// <returns>Returns resulting object.</returns>
        public T Resolve<T>()
        {
            return unityContainer.Resolve<T>();
        }

        /// <summary>
        /// Resolves instance of desired type using specified name of registration.
        /// </summary>
        /// <typeparam name="T">Desirable type.</typeparam>
        /// <param name="name">The name of registration.</param>
        /// <returns>Returns resulting object.</returns>
        public T Resolve<T>(string name)
        {
            return unityContainer.Resolve<T>(name);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected void Dispose(bool disposing)
        {
            // Repeated Dispose calls are ignored, so the Unity container is disposed only once,
            // together with the singletons it owns.
            if (disposed)
                return;
            if (disposing)
                unityContainer.Dispose();
            disposed = true;
        }
        
        private readonly IUnityContainer unityContainer;
        private bool disposed;
    }
}
