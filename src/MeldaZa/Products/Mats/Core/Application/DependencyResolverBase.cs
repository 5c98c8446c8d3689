/*
 * Wraps a SimpleInjector container that subclasses fill through the protected registration
 * helpers, and that callers then check with Verify and read with Resolve. Registrations are
 * singletons unless they ask otherwise. The other options are transient services, pre-built
 * instances and views exposed as singleton Lazy<TService> wrappers, so a view object is built only
 * when its Value is first read.
 */
using System;
using System.Threading;
using SimpleInjector;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal abstract class DependencyResolverBase
    {
        protected Container Container { get; } = new Container();

        protected DependencyResolverBase()
        {
            // Any registration that does not name a lifestyle becomes one shared instance for the
            // container's lifetime.
            Container.Options.DefaultLifestyle = Lifestyle.Singleton;
        }

        public void Verify()
        {
            Container.Verify();
        }

        public TDependency Resolve<TDependency>() where TDependency : class
        {
            return Container.GetInstance<TDependency>();
        }

        protected void RegisterTransient<TService, TImplementation>() where TService : class
                                                                      where TImplementation : class, TService
        {
            Container.Register<TService, TImplementation>(Lifestyle.Transient);
        }

        protected void Register<TService, TImplementation>() where TService : class
                                                             where TImplementation : class, TService
        {
            Container.Register<TService, TImplementation>(Lifestyle.Singleton);
        }

        protected void RegisterView<TService, TImplementation>() where TService : class
                                                                 where TImplementation : class, TService, new()
        {
            // Only Lazy<TService> is registered. TImplementation is built with its parameterless
            // constructor outside the container, once, on the first Value access, and
            // ExecutionAndPublication lets a single thread run that factory.
            Container.Register(() => new Lazy<TService>(() => new TImplementation(),
                                                        LazyThreadSafetyMode.ExecutionAndPublication), Lifestyle.Singleton);
        }

        protected void RegisterViewResolve<TService, TImplementation>()
            where TService : class, IView
            where TImplementation : class, TService
        {
            Container.Register<TService, TImplementation>(Lifestyle.Singleton);
            // The Lazy defers to the container, so Lazy.Value and a direct Resolve<TService>
            // return the same singleton view.
            Container.Register(() => new Lazy<TService>(Resolve<TService>, LazyThreadSafetyMode.ExecutionAndPublication), Lifestyle.Singleton);
        }

        protected void RegisterInstance<TService>(TService instance) where TService : class
        {
            Container.RegisterInstance(typeof(TService), instance);
        }
    }
}
