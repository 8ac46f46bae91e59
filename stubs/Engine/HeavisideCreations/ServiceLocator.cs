// Stand-in for the HeavisideCreations studio framework, which can't be had here: the service locator.
using System;
using System.Collections.Generic;

namespace HeavisideCreations
{
    /// <summary>
    /// Hands out the one registered instance of each service type.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> s_Services = new Dictionary<Type, object>();

        /// <summary>
        /// Registers the instance for T, replacing the one registered before.
        /// </summary>
        public static void Register<T>(T instance)
        {
            s_Services[typeof(T)] = instance;
        }

        public static T Resolve<T>()
        {
            if (s_Services.TryGetValue(typeof(T), out var instance))
            {
                return (T)instance;
            }

            throw new InvalidOperationException($"No {typeof(T).Name} is registered.");
        }
    }
}
