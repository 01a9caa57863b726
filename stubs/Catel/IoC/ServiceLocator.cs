// Stands in for the Catel MVVM framework (Catel.IoC service locator and dependency resolver), which no package registry here serves.
namespace Catel.IoC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Maps each service type to its implementation, as the program's start registers them. An
    /// implementation is made on its first resolve (one instance per service type), its
    /// constructor parameters resolved from the locator.
    /// </summary>
    public class ServiceLocator
    {
        private readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();

        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static ServiceLocator Default { get; } = new ServiceLocator();

        public void RegisterType<TService, TImplementation>() where TImplementation : TService
        {
            lock (this)
            {
                types[typeof(TService)] = typeof(TImplementation);
                instances.Remove(typeof(TService));
            }
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type serviceType)
        {
            lock (this)
            {
                object instance;
                if (!instances.TryGetValue(serviceType, out instance))
                {
                    Type implementation;
                    if (!types.TryGetValue(serviceType, out implementation))
                    {
                        throw new InvalidOperationException("The type " + serviceType.FullName + " is not registered in the service locator.");
                    }

                    instance = CreateInstance(implementation);
                    instances[serviceType] = instance;
                }

                return instance;
            }
        }

        /// <summary>
        /// Makes an instance of the type with the longest constructor whose parameters are all
        /// registered.
        /// </summary>
        internal object CreateInstance(Type type)
        {
            lock (this)
            {
                var constructor = type.GetConstructors()
                    .OrderByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault(c => c.GetParameters().All(p => types.ContainsKey(p.ParameterType) || instances.ContainsKey(p.ParameterType)));
                if (constructor == null)
                {
                    throw new InvalidOperationException("No constructor of " + type.FullName + " can be served by the service locator.");
                }

                return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            }
        }
    }

    /// <summary>
    /// Gives any object the dependency resolver.
    /// </summary>
    public static class DependencyResolverExtensions
    {
        public static ServiceLocator GetDependencyResolver(this object obj)
        {
            return ServiceLocator.Default;
        }
    }
}
