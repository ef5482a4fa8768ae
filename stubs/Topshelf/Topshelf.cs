// Stand-in for Topshelf (package not served): HostFactory.New builds a host from the configuration calls the program
// makes; Run() builds the service, calls WhenStarted, then waits until Ctrl+C or SIGTERM, calls WhenStopped and
// returns. Under Mono neither signal reaches Console.CancelKeyPress / AppDomain.ProcessExit without a terminal, so the
// signals are awaited through Mono.Posix's UnixSignal, loaded at run time (it is in Mono's GAC, not in the reference
// assemblies); elsewhere CancelKeyPress and ProcessExit are used. It never installs a system service: the names are
// printed at start; account, dependencies, recovery, start mode and timeouts are accepted and ignored.
using System;
using System.Reflection;
using System.Threading;
using Topshelf.Runtime;

namespace Topshelf
{
    public enum TopshelfExitCode
    {
        Ok = 0,
        AbnormalExit = 1,
        ServiceControlRequestFailed = 2
    }

    public interface Host
    {
        TopshelfExitCode Run();
    }

    public interface HostControl
    {
        void RequestAdditionalTime(TimeSpan timeRemaining);
    }

    public static class HostFactory
    {
        public static Host New(Action<HostConfigurator> configureCallback)
        {
            var configurador = new HostConfigurator();
            configureCallback(configurador);
            return new ConsoleRunHost(configurador);
        }

        public static TopshelfExitCode Run(Action<HostConfigurator> configureCallback) => New(configureCallback).Run();
    }

    public class HostConfigurator
    {
        internal Func<string, object> Construir;
        internal Func<object, HostControl, bool> Iniciar;
        internal Func<object, HostControl, bool> Parar;

        public string ServiceName { get; private set; }
        public string DisplayName { get; private set; }
        public string Description { get; private set; }

        public void Service<T>(Action<ServiceConfigurator<T>> configureCallback) where T : class
        {
            var servico = new ServiceConfigurator<T>();
            configureCallback(servico);
            Construir = nome => servico.Construir(nome);
            Iniciar = (s, c) => servico.Iniciar == null || servico.Iniciar((T)s, c);
            Parar = (s, c) => servico.Parar == null || servico.Parar((T)s, c);
        }

        public void SetServiceName(string name) => ServiceName = name;
        public void SetDisplayName(string name) => DisplayName = name;
        public void SetDescription(string description) => Description = description;
        public void RunAsLocalSystem() { }
        public void DependsOn(string name) { }
        public void EnableServiceRecovery(Action<ServiceRecoveryConfigurator> configureCallback) => configureCallback(new ServiceRecoveryConfigurator());
        public void SetStartTimeout(TimeSpan startTimeOut) { }
        public void StartAutomatically() { }
    }

    public class ServiceConfigurator<T> where T : class
    {
        internal Func<string, T> Construir;
        internal Func<T, HostControl, bool> Iniciar;
        internal Func<T, HostControl, bool> Parar;

        public void ConstructUsing(Func<string, T> serviceFactory) => Construir = serviceFactory;
        public void WhenStarted(Func<T, HostControl, bool> start) => Iniciar = start;
        public void WhenStopped(Func<T, HostControl, bool> stop) => Parar = stop;
    }

    public class ServiceRecoveryConfigurator
    {
        public ServiceRecoveryConfigurator RestartService(int delayInMinutes) => this;
    }
}

namespace Topshelf.Runtime
{
    /// <summary>Runs the configured service in the current console until Ctrl+C or SIGTERM.</summary>
    public class ConsoleRunHost : Host, HostControl
    {
        private readonly HostConfigurator configuracao;
        private readonly ManualResetEvent pedidoParada = new ManualResetEvent(false);
        private readonly ManualResetEvent parado = new ManualResetEvent(false);

        public ConsoleRunHost(HostConfigurator configuracao)
        {
            this.configuracao = configuracao;
        }

        public void RequestAdditionalTime(TimeSpan timeRemaining) { }

        public TopshelfExitCode Run()
        {
            var servico = configuracao.Construir(configuracao.ServiceName);
            AguardarSinaisUnix();
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                pedidoParada.Set();
            };
            // On SIGTERM Mono runs ProcessExit; wait there until the service has been stopped.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                pedidoParada.Set();
                parado.WaitOne(TimeSpan.FromSeconds(30));
            };

            Console.WriteLine("{0} ({1}): iniciando; Ctrl+C para parar.", configuracao.DisplayName, configuracao.ServiceName);
            if (!configuracao.Iniciar(servico, this))
            {
                parado.Set();
                return TopshelfExitCode.ServiceControlRequestFailed;
            }

            pedidoParada.WaitOne();
            var resultado = configuracao.Parar(servico, this) ? TopshelfExitCode.Ok : TopshelfExitCode.ServiceControlRequestFailed;
            parado.Set();
            return resultado;
        }

        /// <summary>Under Mono: a background thread waits for SIGINT or SIGTERM and asks for the stop.</summary>
        private void AguardarSinaisUnix()
        {
            const string posix = ", Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
            var tipoSinal = Type.GetType("Mono.Runtime") == null ? null : Type.GetType("Mono.Unix.UnixSignal" + posix, false);
            var tipoSignum = Type.GetType("Mono.Unix.Native.Signum" + posix, false);
            if (tipoSinal == null || tipoSignum == null)
                return;

            var sinais = Array.CreateInstance(tipoSinal, 2);
            sinais.SetValue(Activator.CreateInstance(tipoSinal, Enum.Parse(tipoSignum, "SIGINT")), 0);
            sinais.SetValue(Activator.CreateInstance(tipoSinal, Enum.Parse(tipoSignum, "SIGTERM")), 1);
            var esperar = tipoSinal.GetMethod("WaitAny", BindingFlags.Public | BindingFlags.Static, null, new[] { sinais.GetType() }, null);
            new Thread(() =>
            {
                esperar.Invoke(null, new object[] { sinais });
                pedidoParada.Set();
            }) { IsBackground = true, Name = "Topshelf sinais" }.Start();
        }
    }
}
