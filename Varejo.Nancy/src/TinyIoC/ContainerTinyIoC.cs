/*
 * Adapts a TinyIoC container to IContainerIoC, so callers register and resolve services through
 * that interface. Type registrations default to singletons. Passing false leaves the lifetime to
 * TinyIoC's default for that registration. Instances and factories are also accepted, and Resolver
 * reads from the same wrapped container.
 */
using Nancy.TinyIoc;
using Varejo.Core.IoC;
using System;

// ReSharper disable once CheckNamespace
namespace Varejo.Nancy.TinyIoC
{
    public class ContainerTinyIoC : IContainerIoC
    {
        private readonly TinyIoCContainer container;

        public ContainerTinyIoC(TinyIoCContainer container)
        {
            this.container = container;
        }

        public void Registrar<TImplementacao>(bool singleton = true) where TImplementacao : class
        {
            if (singleton)
                container.Register<TImplementacao>()
                         .AsSingleton();
            else
                container.Register<TImplementacao>();
        }

        public void Registrar<TRegistro, TImplementacao>(bool singleton = true) where TRegistro : class where TImplementacao : class, TRegistro
        {
            if (singleton)
                container.Register<TRegistro, TImplementacao>()
                         .AsSingleton();
            else
                container.Register<TRegistro, TImplementacao>();
        }

        /// <summary>
        /// Registers an existing object, so resolving TRegistro returns that same instance.
        /// </summary>
        public void Registrar<TRegistro>(TRegistro instancia) where TRegistro : class
        {
            container.Register(instancia);
        }

        public void Registrar<TRegistro>(Func<IContainerIoC, TRegistro> factory) where TRegistro : class
        {
            // The factory receives this adapter rather than the raw container, so it resolves
            // dependencies through IContainerIoC. TinyIoC's own callback arguments are ignored.
            container.Register<TRegistro>((t, o) => factory(this));
        }

        public TRegistro Resolver<TRegistro>() where TRegistro : class
        {
            return container.Resolve<TRegistro>();
        }
    }
}
