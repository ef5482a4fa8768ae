using System;
using System.Collections.Generic;
using System.Linq;
using Nancy.TinyIoc;
using CommonServiceLocator;

namespace Varejo.Nancy.TinyIoC
{
    /// <summary>
    /// This is an implementation of <see cref="IServiceLocator"/> that uses <see cref="TinyIoCContainer"/>
    /// dependency injection container to instantiate and inject missing parameter values into the types it creates.
    /// </summary>
    public class TinyIoCServiceLocator : IServiceLocator
    {
        private readonly TinyIoCContainer container;


        /// <summary>
        /// An <see cref="TinyIoCServiceLocator"/> instance where
        /// services will be resolved
        /// </summary>
        public TinyIoCServiceLocator(TinyIoCContainer container)
        {
            // A null container falls back to the shared global container.
            this.container = container ?? TinyIoCContainer.Current;
        }

        public TinyIoCServiceLocator() : this(null) { }

        #region IServiceLocator Members
        public IEnumerable<TService> GetAllInstances<TService>()
        {
            // The true flag also includes the unnamed registration alongside the named ones.
            return container.ResolveAll(typeof(TService), true).Cast<TService>();
        }

        public IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return container.ResolveAll(serviceType, true);
        }

        public TService GetInstance<TService>(string key)
        {
            // Resolves the registration named by key.
            return (TService)container.Resolve(typeof(TService), key);
        }

        public TService GetInstance<TService>()
        {
            return (TService)container.Resolve(typeof(TService));
        }

        public object GetInstance(Type serviceType, string key)
        {
            return container.Resolve(serviceType, key);
        }

        public object GetInstance(Type serviceType)
        {
            return container.Resolve(serviceType);
        }

        public object GetService(Type serviceType)
        {
            // Same as GetInstance(Type); unresolvable types make TinyIoC throw instead of
            // returning null.
            return container.Resolve(serviceType);
        }
        #endregion
    }
}
