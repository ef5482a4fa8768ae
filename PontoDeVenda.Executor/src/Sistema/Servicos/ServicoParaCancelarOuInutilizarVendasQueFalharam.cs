/*
 * Carries out the automatic cancellation or invalidation that was scheduled on sales, one sale at
 * a time. The scheduled sales are read once inside a shared unit of work. Each sale then gets its
 * own transaction, where a ComandoCancelarOuInutilizarVenda with the fixed reason text goes to
 * IGerenciadorNotaNaoUtilizada.
 */
using log4net;
using System;
using System.Reflection;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using Belririx.Repositorios;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class ServicoParaCancelarOuInutilizarVendasQueFalharam : ServicoGenericoComEnvioErros
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Public constant, so other code can match this reason text against the text stored on the
        /// processed sales.
        /// </summary>
        public const String MotivoCancelamentoOuInutilizacao = "A venda não foi concluída";

        private readonly IRepositorioVendas repositorioVendas;
        private readonly IUnitOfWorkFactory unitOfWorkFactory;
        private readonly IGerenciadorNotaNaoUtilizada gerenciadorNotaNaoUtilizada;

        public ServicoParaCancelarOuInutilizarVendasQueFalharam(IRepositorioVendas repositorioVendas,
                                                                IGerenciadorNotaNaoUtilizada gerenciadorNotaNaoUtilizada,
                                                                IUnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioVendas = repositorioVendas;
            this.gerenciadorNotaNaoUtilizada = gerenciadorNotaNaoUtilizada;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override void ExecutarServico()
        {
            using (var uow = this.unitOfWorkFactory.Criar())
            {
                // The query runs before any transaction is opened, and the list is fixed for this
                // run.
                var vendas = repositorioVendas.ObterVendasComCancelamentoOuInutilizacaoAgendados();
                foreach (var venda in vendas)
                {
                    try
                    {
                        // Each sale gets its own transaction, so a failure on one sale does not
                        // stop the others from being processed.
                        uow.ExecutarEmTransacao(() =>
                        {
                            var comando = new ComandoCancelarOuInutilizarVenda(venda, MotivoCancelamentoOuInutilizacao);
                            gerenciadorNotaNaoUtilizada.CancelarOuInutilizar(comando);
                        });
                    }
                    catch (Exception ex)
                    {
                        // Per-sale failures are reported and logged, then the loop moves on, so
                        // Executar only sees errors from outside this loop, such as the query.
                        EnviarErro(ex);
                        logger.Error(string.Format("Erro ao cancelar ou inutilizar a venda {0}.", venda), ex);
                    }
                }
            }
        }
    }
}
