/*
 * Maps a type to a factory delegate, which is built once per type by reflection from the nearest
 * UndoManagerAttribute and then cached. The delegate is called on every Provide, so whether
 * callers share a manager depends on the named factory method.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model
{
    /// <summary>
    /// Finds the undo manager of a type through the <see cref="UndoManagerAttribute"/> on it or on
    /// one of its base types: the static factory method the attribute names is called.
    /// </summary>
    public static class UndoManagerProvider
    {
        private static readonly ConcurrentDictionary<Type, Func<IUndoManager>> Factories = new ConcurrentDictionary<Type, Func<IUndoManager>>();

        public static IUndoManager Provide(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // GetOrAdd may run CreateFactory more than once for a type under contention and keeps
            // one result; an exception stores nothing, so the next call tries again.
            return Factories.GetOrAdd(type, CreateFactory)();
        }

        private static Func<IUndoManager> CreateFactory(Type type)
        {
            // Each base type is checked with inherit false, so the attribute nearest the type
            // wins.
            for (var current = type; current != null; current = current.BaseType)
            {
                var attribute = current.GetCustomAttribute<UndoManagerAttribute>(false);
                if (attribute == null)
                {
                    continue;
                }

                // A parameterless factory is preferred; otherwise one taking a Type gets the
                // requested type, not the type carrying the attribute.
                var method = attribute.Provider.GetMethod(attribute.Factory, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    return () => (IUndoManager)method.Invoke(null, null);
                }

                method = attribute.Provider.GetMethod(attribute.Factory, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Type) }, null)
                    ?? throw new MissingMethodException(attribute.Provider.FullName, attribute.Factory);
                return () => (IUndoManager)method.Invoke(null, new object[] { type });
            }

            // A type with no attribute in its chain gets a cached factory that returns null.
            return () => null;
        }
    }
}
