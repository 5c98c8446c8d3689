using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MeldaZa.CoreAssets.GUI.FailureSurfaceVisualization;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using ArgumentNullException = System.ArgumentNullException;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Wraps <see cref="Application"/> properties and methods.
    /// </summary>
    public sealed class ApplicationWrapper : IApplicationWrapper
    {
        /// <summary>
        /// Private so that instances come only from Instance. When no WPF application exists in the
        /// process, one is created on its own STA thread.
        /// </summary>
        private ApplicationWrapper()
        {
            loadedResources = new HashSet<string>();
            if (Application.Current != null)
            {
                application = Application.Current;
            }
            else
            {
                ManualResetEvent manualResetEvent = new ManualResetEvent(initialState: false);
                var thread = new Thread((g) => 
                {
                    try
                    {
                        // The application object must be created and run on the same STA thread,
                        // because its Dispatcher is bound to the thread that creates it.
                        application = new ApplicationWrapperApp();
                        // Explicit shutdown keeps the dispatcher alive when no windows are open;
                        // only Shutdown stops it.
                        application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                        // The signal comes before Run, because Run blocks until shutdown; the
                        // constructor resumes once application is assigned.
                        manualResetEvent.Set();
                        application.Run();
                    }
                    catch(Exception e)
                    {
                        Console.WriteLine(e);
                        throw;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                // A foreground thread keeps the process alive until Shutdown is called.
                thread.IsBackground = false;
                thread.Start();
                manualResetEvent.WaitOne();
            }
        }

        /// <summary>
        /// Gets the current instance.
        /// </summary>
        /// <value>The current instance.</value>
        [System.Diagnostics.DebuggerHidden]
        public static ApplicationWrapper Instance
        {
            get
            {
                // Double-checked locking on a volatile field, so the instance and its UI thread
                // are created at most once.
                if (thisInstance == null)
                {
                    lock (Locker)
                    {
                        if (thisInstance == null)
                            thisInstance = new ApplicationWrapper();
                    }
                }
                return thisInstance;
            }
        }

        /// <summary>
        /// Loads the resources.
        /// </summary>
        /// <param name="urls">The urls.</param>
        /// <exception cref="System.ArgumentNullException">Is thrown if urls is null.</exception>
        public void LoadResourcesCore(IEnumerable<string> urls)
        {
            if (urls == null)
                throw new ArgumentNullException(nameof(urls));
            // All URLs are loaded synchronously on the UI thread. A URL that is not a valid
            // relative or absolute URI throws there, and any dictionaries already added stay
            // loaded.
            Invoke(() =>
            {
                foreach (string url in urls)
                    LoadResources(new Uri(url, UriKind.RelativeOrAbsolute));
            });
        }

        /// <summary>
        /// Invalidates the resources.
        /// </summary>
        public void InvalidateResources()
        {
            // Re-adds a new dictionary for each current source so resources are reloaded. The list
            // is copied first because the loop changes the collection, and the old entries remain.
            foreach (var uri in application.Resources.MergedDictionaries.Select(item => item.Source).ToList())
                application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = uri });
        }

        /// <summary>
        /// Loads the resources.
        /// </summary>
        /// <param name="uri">The URI.</param>
        public void LoadResources(Uri uri)
        {
            string stringUri = uri.ToString();
            if (loadedResources.Contains(stringUri))
                return;
            ResourceDictionary resources = new ResourceDictionary();
            resources.Source = uri;
            application.Resources.MergedDictionaries.Add(resources);
            // The URI is recorded only after the add succeeds, so a load that fails can be
            // retried.
            loadedResources.Add(stringUri);
        }

        /// <summary>
        /// Loads the resources on the application dispatcher's thread.
        /// </summary>
        /// <param name="uri">The URI.</param>
        public void LoadResourcesOnDispatcher(Uri uri)
        {
            application.Dispatcher.Invoke(() => LoadResources(uri));
        }

        /// <summary>
        /// Loads the resources asynchronous.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns>Task.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if uri is null.</exception>
        public Task LoadResourcesAsync(Uri uri)
        {
            ValidationHelper.IsNotNull(uri, nameof(uri), Component.GUIFramework, "{AF277927-1D49-4E5F-81FC-0D2E66880660}");
            return MyBeginInvoke(() => LoadResources(uri));
        }

        /// <summary>
        /// Invokes the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>Returns task object.</returns>
        public Task InvokeAsync(Action action)
        {
            ValidationHelper.IsNotNull(action, nameof(action), Component.GUIFramework, "{9704AA89-E433-429C-B8A9-6EA3EE804B18}");
            return MyBeginInvoke(action);
        }

        /// <summary>
        /// Initializes and starts new Thread and invoke action
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>Starts thread object.</returns>
        public Thread InvokeInNewThread(Action action)
        {
            ValidationHelper.IsNotNull(action, nameof(action), Component.GUIFramework, "{1F0C2CEF-E486-41A9-810F-6E749ED767CC}");
            
            // Each call starts a new STA thread, separate from the application's dispatcher
            // thread.
            var thread = new Thread(action.Invoke);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Invokes the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        public void Invoke(Action action)
        {
            application.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public void Shutdown()
        {
            application.Dispatcher.Invoke(application.Shutdown);
        }

        private Task MyBeginInvoke(Action action)
        {
            return application.Dispatcher.BeginInvoke(action).Task;
        }
                
        private static readonly object Locker = new object();

        private static volatile ApplicationWrapper thisInstance;
        private readonly HashSet<string> loadedResources;
        private Application application;       
    }
}
