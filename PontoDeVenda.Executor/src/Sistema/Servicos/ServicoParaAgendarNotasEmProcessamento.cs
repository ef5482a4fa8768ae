/*
 * Finds sales still in processing that have no automatic follow-up scheduled and schedules
 * cancellation or invalidation on each. All of this runs inside one unit of work and a single
 * ExecutarEmTransacao call, so the query and every save share one transaction.
 */
using log4net;
using NHibernate.Linq;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using System.Reflection;
using Belririx.Repositorios;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class ServicoParaAgendarNotasEmProcessamento : ServicoGenericoComEnvioErros
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IRepositorioVendas repositorio;
        private readonly IUnitOfWorkFactory uowFactory;

        public ServicoParaAgendarNotasEmProcessamento(IRepositorioVendas repositorio, IUnitOfWorkFactory uowFactory)
        {
            this.repositorio = repositorio;
            this.uowFactory = uowFactory;
        }

        protected override void ExecutarServico()
        {
            logger.Info("Rodando serviço para agendar vendas em processamento sem agendamento.");
            using (var uow = uowFactory.Criar())
            {
                // Any exception from one sale ends the loop and reaches the base Executar, so the
                // later sales in the list are not handled on this run.
                uow.ExecutarEmTransacao(() =>
                {
                    var vendasSemAgendamento = repositorio.ObterVendasEmProcessamentoSemAgendamento();
                    foreach (var v in vendasSemAgendamento)
                    {
                        logger.DebugFormat("Agendando cancelamento/inutilização da venda {0}.", v.Id);
                        v.AgendarCancelamentoOuInutilizacaoAutomaticos();
                        repositorio.Salvar(v);
                    }
                });
            }
        }
    }
}
