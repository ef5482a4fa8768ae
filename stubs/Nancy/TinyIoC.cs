// Stand-in for Nancy 1.x's embedded TinyIoC (package not served): Nancy.TinyIoc.TinyIoCContainer with the
// registrations and resolves the program calls. A registration is a singleton unless AsMultiInstance() is called;
// an unregistered concrete class is built on each resolve. Constructors are injected through the public constructor
// with the most parameters that can all be resolved (optional parameters may be left to their defaults).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Nancy.TinyIoc
{
    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type, Exception inner = null)
            : base("Unable to resolve type: " + type.FullName, inner)
        {
        }
    }

    public sealed class TinyIoCContainer : IDisposable
    {
        public sealed class NamedParameterOverloads : Dictionary<string, object>
        {
            public NamedParameterOverloads() : base(StringComparer.OrdinalIgnoreCase) { }
        }

        public sealed class RegisterOptions
        {
            private readonly Registro registro;

            internal RegisterOptions(Registro registro)
            {
                this.registro = registro;
            }

            public RegisterOptions AsSingleton()
            {
                registro.Singleton = true;
                return this;
            }

            public RegisterOptions AsMultiInstance()
            {
                if (registro.Instancia != null)
                    throw new InvalidOperationException("An instance registration cannot be made multi-instance.");
                registro.Singleton = false;
                return this;
            }
        }

        internal sealed class Registro
        {
            public Func<TinyIoCContainer, object> Criar;
            public bool Singleton = true;
            public object Instancia;
        }

        private static readonly TinyIoCContainer current = new TinyIoCContainer();
        private readonly Dictionary<Type, Registro> registros = new Dictionary<Type, Registro>();
        private readonly ConcurrentDictionary<Type, ConstructorInfo> construtores = new ConcurrentDictionary<Type, ConstructorInfo>();
        [ThreadStatic] private static HashSet<Type> verificando;

        public static TinyIoCContainer Current => current;

        public RegisterOptions Register<RegisterType>() where RegisterType : class =>
            Registrar(typeof(RegisterType), new Registro { Criar = c => c.Construir(typeof(RegisterType)) });

        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class where RegisterImplementation : class, RegisterType =>
            Registrar(typeof(RegisterType), new Registro { Criar = c => c.Construir(typeof(RegisterImplementation)) });

        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class =>
            Registrar(typeof(RegisterType), new Registro { Instancia = instance });

        /// <summary>
        /// The factory therefore runs once unless AsMultiInstance() is called. TinyIoC calls a
        /// delegate factory on each resolve and does not let it be made a singleton.
        /// </summary>
        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory)
            where RegisterType : class =>
            Registrar(typeof(RegisterType), new Registro { Criar = c => factory(c, new NamedParameterOverloads()) });

        private RegisterOptions Registrar(Type tipo, Registro registro)
        {
            lock (registros)
                registros[tipo] = registro;
            construtores.Clear();
            return new RegisterOptions(registro);
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType));

        /// <summary>Named registrations are not kept here, so a name resolves the type's registration.</summary>
        public object Resolve(Type resolveType, string name) => Resolve(resolveType);

        public object Resolve(Type resolveType)
        {
            if (resolveType == typeof(TinyIoCContainer))
                return this;

            Registro registro;
            lock (registros)
                registros.TryGetValue(resolveType, out registro);
            if (registro == null)
                return Construir(resolveType);
            if (registro.Instancia != null)
                return registro.Instancia;
            if (!registro.Singleton)
                return registro.Criar(this);
            lock (registro)
                return registro.Instancia ?? (registro.Instancia = registro.Criar(this));
        }

        public IEnumerable<object> ResolveAll(Type resolveType, bool includeUnnamed)
        {
            bool registrado;
            lock (registros)
                registrado = registros.ContainsKey(resolveType);
            return includeUnnamed && registrado ? new[] { Resolve(resolveType) } : new object[0];
        }

        public bool CanResolve(Type resolveType)
        {
            lock (registros)
                if (resolveType == typeof(TinyIoCContainer) || registros.ContainsKey(resolveType))
                    return true;
            return Construtor(resolveType) != null;
        }

        private object Construir(Type tipo)
        {
            var construtor = Construtor(tipo);
            if (construtor == null)
                throw new TinyIoCResolutionException(tipo);
            try
            {
                var argumentos = construtor.GetParameters()
                    .Select(p => p.HasDefaultValue && !CanResolve(p.ParameterType) ? p.DefaultValue : Resolve(p.ParameterType))
                    .ToArray();
                return construtor.Invoke(argumentos);
            }
            catch (Exception e) when (!(e is TinyIoCResolutionException))
            {
                throw new TinyIoCResolutionException(tipo, e is TargetInvocationException ? e.InnerException : e);
            }
        }

        /// <summary>The greediest public constructor whose parameters all resolve; null when the type can't be built.</summary>
        private ConstructorInfo Construtor(Type tipo)
        {
            ConstructorInfo construtor;
            if (construtores.TryGetValue(tipo, out construtor))
                return construtor;
            // Interfaces and delegates are never built, so an unregistered Func<T> or
            // IEnumerable<T> fails to resolve in this stub. TinyIoC resolves these automatically,
            // as a factory for T and as all registrations of T.
            if (!tipo.IsClass || tipo.IsAbstract || tipo == typeof(string) || tipo.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(tipo))
                return null;

            verificando = verificando ?? new HashSet<Type>();
            if (!verificando.Add(tipo))
                return null;
            try
            {
                construtor = tipo.GetConstructors()
                    .OrderByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(p.ParameterType)));
            }
            finally
            {
                verificando.Remove(tipo);
            }
            if (construtor != null)
                construtores[tipo] = construtor;
            return construtor;
        }

        public void Dispose()
        {
            lock (registros)
                foreach (var registro in registros.Values.Where(r => r.Criar != null && r.Singleton))
                    (registro.Instancia as IDisposable)?.Dispose();
        }
    }
}
