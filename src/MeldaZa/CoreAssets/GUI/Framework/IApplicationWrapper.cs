/*
 * Declares the loading of application resources from URLs or a URI, in a plain, dispatcher or
 * awaitable form, and the running of actions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IApplicationWrapper
    {
        void LoadResourcesCore(IEnumerable<string> urls);

        void InvalidateResources();

        void LoadResources(Uri uri);

        void LoadResourcesOnDispatcher(Uri uri);

        Task LoadResourcesAsync(Uri uri);

        Task InvokeAsync(Action action);

        /// <summary>
        /// Returns the started Thread, so the caller can join or inspect it.
        /// </summary>
        Thread InvokeInNewThread(Action action);

        void Invoke(Action action);

        void Shutdown();
    }
}
