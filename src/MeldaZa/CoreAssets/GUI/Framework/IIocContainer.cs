/*
 * Registers TFrom mapped to a TTo derived from it, or an instance, and resolves by type or name;
 * it is disposable.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    public interface IIocContainer : IDisposable
    {
        void Register<TFrom, TTo>() where TTo : TFrom;

        void RegisterPerResolve<TFrom, TTo>() where TTo : TFrom;

        void Register<TFrom, TTo>(string name) where TTo : TFrom;

        void RegisterInstance<T>(T instance);

        T Resolve<T>();

        T Resolve<T>(string name);
    }
}
