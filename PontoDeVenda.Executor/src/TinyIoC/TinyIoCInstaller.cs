/*
 * Builds the dependency container: a TinyIoC container is wrapped, a fixed list of installers
 * registers into the wrapper, and then ServiceLocator is pointed at the same raw container before
 * the wrapper is returned.
 */
using System.Collections.Generic;
using NotaConsumidor.ConsultaNota.Instaladores;
using NotaConsumidor.EmissaoNota.Instaladores;
using NotaConsumidor.NotaNaoUtilizada.Instaladores;
using NotaConsumidor.CancelamentoNota.Instaladores;
using NotaConsumidor.InutilizacaoNota.Instaladores;
using PontoDeVenda.Dominio;
using PontoDeVenda.IntegracaoGalnovan;
using PontoDeVenda.Setup;
using PontoDeVenda.Setup.InstaladoresExternos;
using Varejo.Core.IoC;
using Varejo.Horario;
using ImpressaoCupomFiscal.Impressao;
using Nancy.TinyIoc;
using CommonServiceLocator;
using Varejo.Nancy.TinyIoC;

namespace PontoDeVenda.Executor.TinyIoC
{
    public class TinyIoCInstaller
    {
        /// <summary>
        /// Each call creates a new wrapper and replaces the global locator provider, whose lambda
        /// builds a fresh TinyIoCServiceLocator over the same container every time it is invoked.
        /// </summary>
        public static IContainerIoC Instalar(TinyIoCContainer containerTinyIoc)
        {
            // Installers see only the IContainerIoC wrapper, not the TinyIoC container itself.
            ContainerTinyIoC container = new ContainerTinyIoC(containerTinyIoc);
            // Installers run in the listed order against one shared container.
            Instalar(container, new IInstaladorIoC[]
            {
                new InstaladorBelririxCommons(), 
                new InstaladorPontoDeVendaDominio(), 
                new InstaladorPontoDeVendaExecutor(), 
                new InstaladorEmissaoNota(), 
                new InstaladorConsultaNota(), 
                new InstaladorNotaNaoUtilizada(), 
                new InstaladorCancelamentoNota(), 
                new InstaladorInutilizacaoNota(), 
                new InstaladorVarejoHorario(),
                new InstaladorPontoDeVendaSetup(),
                new InstaladorImpressaoCupomFiscalImpressao(),
                new InstaladorIntegracaoGalnovan()
            });

            // The locator is set only after every installer has registered, and it wraps the raw
            // TinyIoC container, so ServiceLocator lookups and the returned wrapper share the same
            // registrations.
            ServiceLocator.SetLocatorProvider(() => new TinyIoCServiceLocator(containerTinyIoc));
            return container;
        }

        /// <summary>
        /// If an installer throws, the loop stops there: later installers never register, and the
        /// public overload exits before the locator is set.
        /// </summary>
        private static void Instalar(IContainerIoC container, IEnumerable<IInstaladorIoC> instaladores)
        {
            foreach (IInstaladorIoC instalador in instaladores)
                instalador.Instalar(container);
        }
    }
}
