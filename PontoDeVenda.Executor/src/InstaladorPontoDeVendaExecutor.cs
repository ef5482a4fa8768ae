/*
 * Maps the executor's service interfaces to concrete classes in the container that Instalar
 * receives. All but one are direct type mappings; the RD Station communicator comes from a factory
 * delegate that checks the execution environment when it runs.
 */
using Belririx.EDocsPack.CSV.Relatorio;
using PontoDeVenda.Dominio.Marketing.Comunicadores;
using PontoDeVenda.Executor.Raygun;
using PontoDeVenda.Executor.Servicos.Imagens;
using PontoDeVenda.Executor.Servicos.ExportacaoXmls;
using PontoDeVenda.Executor.Servicos.Produtos;
using PontoDeVenda.Executor.Sistema;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Setup.Banco;
using Varejo.Core.Ambiente;
using Varejo.Core.Email;
using Varejo.Core.Excecoes;
using Varejo.Core.IoC;

namespace PontoDeVenda.Executor
{
    /// <summary>
    /// Registers the executor's implementations in the IoC container.
    /// </summary>
    public class InstaladorPontoDeVendaExecutor : IInstaladorIoC
    {
        public void Instalar(IContainerIoC container)
        {
            container.Registrar<IBuscadorProdutos, BuscadorProdutos>();
            container.Registrar<IInicializadorConfiguracaoBanco, InicializadorConfiguracaoBanco>();
            container.Registrar<IExportadorXmls, ExportadorXmls>();
            container.Registrar<IAmbienteExecucao, AmbienteExecucao>();
            // The communicator is built by a factory. Development environments get the debugging
            // communicator instead of the real one. Both are wrapped by
            // ComunicadorRDStationEnvioUnico.
            container.Registrar<IComunicadorRDStation>(ioc =>
            {
                // The environment check uses an AmbienteExecucao created here, not one resolved
                // from the container passed in as ioc.
                var ambiente = new AmbienteExecucao();
                // The real communicator is the default and is replaced only when
                // EhAmbienteDesenvolvimento is true.
                IComunicadorRDStation comunicadorRDStation = new ComunicadorRDStation();
                if (ambiente.EhAmbienteDesenvolvimento)
                {
                    comunicadorRDStation = new ComunicadorRDStationDebugger();
                }

                return new ComunicadorRDStationEnvioUnico(comunicadorRDStation);
            });
            container.Registrar<IServicoImagem, ServicoImagem>();
            container.Registrar<IGerenciadorMetricas, GerenciadorMetricas>();
            // Error reports requested through IEnviadorErros go to the Raygun-based sender.
            container.Registrar<IEnviadorErros, EnviadorErrosViaRaygun>();
            container.Registrar<ITestadorConexaoSmtp, TestadorConexaoSmtp>();
            // CSV report generation comes from the Belririx EDocsPack library imported above.
            container.Registrar<IGeradorRelatorioCSV, GeradorRelatorioCSV>();
        }
    }
}
