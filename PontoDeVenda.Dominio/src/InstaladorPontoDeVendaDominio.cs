using Belririx.Repositorios;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Cancelamentos;
using PontoDeVenda.Dominio.Certificados;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.ViradaParaProducao;
using PontoDeVenda.Dominio.Consumidores;
using PontoDeVenda.Dominio.ControleCadastral;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.EmissaoNFCe.ControleNumeracao;
using PontoDeVenda.Dominio.EmissaoNFCe.Email;
using PontoDeVenda.Dominio.EmissaoNFCe.ModoEmissaoNFCe;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Estatisticas;
using PontoDeVenda.Dominio.ExportacaoArquivos;
using PontoDeVenda.Dominio.ExportacaoXmls;
using PontoDeVenda.Dominio.GravacoesBackups;
using PontoDeVenda.Dominio.Impostos;
using PontoDeVenda.Dominio.Impressao;
using PontoDeVenda.Dominio.Inutilizacoes;
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Notificacoes;
using PontoDeVenda.Dominio.Notificacoes.Configuracao;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.Sincronizacao;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.UnidadesMedida;
using PontoDeVenda.Dominio.Vendas;
using PontoDeVenda.Dominio.Vendas.AcoesAplicaveis;
using PontoDeVenda.Dominio.Vendas.BuscaVendas;
using PontoDeVenda.Dominio.Vendas.Calculadores;
using PontoDeVenda.Dominio.Vendas.Consolidadores;
using PontoDeVenda.Dominio.Vendas.Duplicadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Dominio.Vendas.Fachada;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using PontoDeVenda.Dominio.Vendas.Pagamentos;
using PontoDeVenda.Dominio.Vendedores;
using Varejo.Core.IoC;
using Varejo.Horario;

namespace PontoDeVenda.Dominio
{
    /// <summary>
    /// Registers the domain's repositories and services. The sale managers get the finalizing,
    /// cancelling, e-mailing and unused-note services as factories, so the sale can be started and
    /// paid before those services (and the note emission behind them) are needed.
    /// </summary>
    public class InstaladorPontoDeVendaDominio : IInstaladorIoC
    {
        /// <summary>
        /// Each service is registered with the same flag, grouped by area. Where a registration
        /// takes a lambda, the lambda runs only when the service is resolved, so the services it
        /// resolves only need to be registered before that moment.
        /// </summary>
        public void Instalar(IContainerIoC container)
        {
            // Repositories
            container.Registrar<IRepositorioArquivo, RepositorioArquivo>(true);
            container.Registrar<IRepositorioImagem, RepositorioImagem>(true);
            container.Registrar<IRepositorioCertificados, RepositorioCertificados>(true);
            container.Registrar<IRepositorioConfiguracao, RepositorioConfiguracao>(true);
            container.Registrar<IRepositorioConfiguracaoEmail, RepositorioConfiguracaoEmail>(true);
            container.Registrar<IRepositorioViradaParaProducao, RepositorioViradaParaProducao>(true);
            container.Registrar<IRepositorioConsumidor, RepositorioConsumidor>(true);
            container.Registrar<IRepositorioEmpresa, RepositorioEmpresa>(true);
            container.Registrar<IRepositorioAliquotasICMS, RepositorioAliquotasICMS>(true);
            container.Registrar<IRepositorioLocalizacao, RepositorioLocalizacao>(true);
            container.Registrar<IRepositorioProdutos, RepositorioProdutos>(true);
            container.Registrar<IRepositorioSincronizacao, RepositorioSincronizacao>(true);
            container.Registrar<IRepositorioTransacoesVarejo, RepositorioTransacoesVarejo>(true);
            container.Registrar<IRepositorioUnidadesMedida, RepositorioUnidadesMedida>(true);
            container.Registrar<IRepositorioVendedores, RepositorioVendedores>(true);
            container.Registrar<IRepositorioVendas, RepositorioVendas>(true);
            container.Registrar<IRepositorioMotivoNaoAutorizacao, RepositorioMotivoNaoAutorizacao>(true);
            container.Registrar<IBuscadorVendas, BuscadorVendas>(true);
            // The e-mail queue is registered with the repositories because
            // ExecutorFilaEmailsAgendados reads from it and writes back to it.
            container.Registrar<IFilaEmailAgendadoNFCe, FilaEmailAgendadoNFCe>(true);
            container.Registrar<IRepositorioGravacaoBackup, RepositorioGravacaoBackup>(true);
            container.Registrar<IRepositorioVendaCanceladaSemProtocoloDeAutorizacao, RepositorioVendaCanceladaSemProtocoloDeAutorizacao>(true);

            // Registers, configuration and notifications
            container.Registrar<IVerificadorCadastrosPendentes, VerificadorCadastrosPendentes>(true);
            container.Registrar<IConfiguradorPrimeiroUso, ConfiguradorPrimeiroUso>(true);
            container.Registrar<IGeradorCodigoAutomaticoProduto, GeradorCodigoAutomaticoProduto>(true);
            container.Registrar<IServicoMarketing, ServicoMarketing>(true);
            container.Registrar<IMigradorAmbienteEmissao, MigradorAmbienteEmissao>(true);
            container.Registrar<IValidadorCertificado, ValidadorCertificado>(true);
            container.Registrar<IVerificadorConfiguracaoCsc, VerificadorConfiguracaoCsc>(true);
            container.Registrar<IVerificadorNotificacoesCertificado, VerificadorNotificacoesCertificado>(true);
            container.Registrar<IVerificadorNotificacoes, VerificadorNotificacoes>(true);
            container.Registrar<IListaImpressoras, ListaImpressoras>(true);
            container.Registrar<IProvedorProxy, ProvedorProxy>(true);
            container.Registrar<IAtualizadorOffsetHorarioBrasilia, AtualizadorOffsetHorarioBrasilia>(true);
            container.Registrar<IBuscadorOffsetHorarioBrasilia, BuscadorOffsetHorarioBrasilia>(true);

            // Statistics, exports and backups
            container.Registrar<IColetorEstatisticas, ColetorEstatisticas>(true);
            container.Registrar<IEnviadorEstatiscas, EnviadorEstatisticas>(true);
            container.Registrar<IExportadorArquivos, ExportadorArquivos>(true);
            container.Registrar<ICriadorArquivosExportacao, CriadorArquivosExportacao>(true);
            container.Registrar<IExportadorXmlPorId, ExportadorXmlPorId>(true);
            container.Registrar<IExportadorXmlPorPeriodo, ExportadorXmlPorPeriodo>(true);
            // The backup generator needs the backup-run and configuration repositories, and the
            // manager wraps the generator.
            container.Registrar<IGeradorBackup, GeradorBackup>(true);
            container.Registrar<IGerenciadorBackup, GerenciadorBackup>(true);

            // Sale
            container.Registrar<CalculadoraDesconto>(true);
            container.Registrar<ICalculadoraICMS, CalculadoraICMS>(true);
            // The product ICMS calculator combines the ICMS calculator with the rate and company
            // repositories.
            container.Registrar<ICalculadoraICMSParaProdutos, CalculadoraICMSParaProdutos>(true);
            container.Registrar<IConsolidadorItem, ConsolidadorItem>(true);
            container.Registrar<IConsolidadorConsumidor, ConsolidadorConsumidor>(true);
            container.Registrar<IGerenciadorPagamentosVenda, GerenciadorPagamentosVenda>(true);
            container.Registrar<IGeradorDeAcoesAplicaveisParaVendas, GeradorDeAcoesAplicaveisParaVendas>(true);
            // Most dependencies are resolved when the sale manager is built. The finalizer, the
            // cancellation manager and the e-mail sender are passed as factories instead, so they
            // are resolved only when the manager first calls them.
            container.Registrar<IGerenciadorVendas>(c => new GerenciadorVendas(
                c.Resolver<IRepositorioVendas>(),
                c.Resolver<IRepositorioConfiguracao>(),
                c.Resolver<IConsolidadorItem>(),
                c.Resolver<IConsolidadorConsumidor>(),
                () => c.Resolver<IFinalizadorVenda>(),
                () => c.Resolver<IGerenciadorCancelamento>(),
                () => c.Resolver<IEnviadorEmailVenda>(),
                c.Resolver<IUnitOfWorkFactory>()));
            // The unused-note manager is likewise passed as a factory, so building the facade does
            // not resolve it.
            container.Registrar<IFachadaVenda>(c => new FachadaVenda(
                c.Resolver<IGerenciadorVendas>(),
                c.Resolver<IGerenciadorPagamentosVenda>(),
                () => c.Resolver<IGerenciadorNotaNaoUtilizada>()));

            // Finalization and note emission
            container.Registrar<IRateio, Rateio>(true);
            container.Registrar<IDuplicadorVenda, DuplicadorVenda>(true);
            container.Registrar<IGeradorNumeracaoNota, GeradorNumeracaoNota>(true);
            container.Registrar<IArmazenadorArquivosCompactados, ArmazenadorArquivosCompactados>(true);
            container.Registrar<IArmazenadorNFCe, ArmazenadorNFCe>(true);
            container.Registrar<IGerenciadorModoEmissao, GerenciadorModoEmissao>(true);
            container.Registrar<IProvedorDadosEmissorNota, ProvedorDadosEmissorNota>(true);
            container.Registrar<IProvedorCertificado, ProvedorCertificado>(true);
            // FinalizadorVenda is registered again under IAtualizadorVenda at the end. Both
            // interfaces map to the same class, but these are two separate registrations.
            container.Registrar<IFinalizadorVenda, FinalizadorVenda>(true);
            container.Registrar<IRepositorioCancelamento, RepositorioCancelamento>(true);
            container.Registrar<IRepositorioInutilizacoes, RepositorioInutilizacoes>(true);
            container.Registrar<IGerenciadorCancelamento, GerenciadorCancelamento>(true);
            container.Registrar<IGerenciadorInutilizacoes, GerenciadorInutilizacoes>(true);
            container.Registrar<IGerenciadorNotaNaoUtilizada, GerenciadorNotaNaoUtilizada>(true);

            // E-mail of the notes
            container.Registrar<IServicoEnvioEmail, ServicoEnvioEmail>(true);
            container.Registrar<IGeradorAnexosEmailNFCe, GeradorAnexosEmailNFCe>(true);
            container.Registrar<IGeradorEmailNFCe, GeradorEmailNFCe>(true);
            container.Registrar<IEnviadorEmailVenda, EnviadorEmailVenda>(true);
            // The executor's three dependencies, the queue, the message generator and the sender,
            // are all registered in this method.
            container.Registrar<IExecutorFilaEmailsAgendados, ExecutorFilaEmailsAgendados>(true);
            container.Registrar<IAtualizadorVenda, FinalizadorVenda>(true);
        }
    }
}
