/*
 * Removes homologation data with HQL bulk statements on the current NHibernate session. Bulk
 * statements skip cascades and do not update entities already loaded in that session.
 */
using Belririx.NHibernate;
using Belririx.NHibernate.Repositorios;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Configuracoes.ViradaParaProducao
{
    /// <summary>
    /// Deletes the homologation sales with everything that points at them, children first.
    /// </summary>
    internal class RepositorioViradaParaProducao : Repositorio, IRepositorioViradaParaProducao
    {
        /// <summary>
        /// This subquery text is spliced into every child delete. Each statement binds :ambiente to
        /// Homologacao separately.
        /// </summary>
        private const string VendasHomologacao = "(select v.Id from Venda v where v.AmbienteEmissao = :ambiente)";

        public void RemoverRegistrosDeHomologacao()
        {
            var sessao = NHibernateSessionFactory.CurrentFor(NHibernateSessionFactory.DefaultFactoryKey);

            // Child rows that reference a sale go first. An entity with a Venda reference that is
            // missing from this list is not removed by this loop.
            foreach (var entidade in new[] { "AgendamentoEmailNFCe", "Inutilizacao", "Cancelamento", "MotivoNaoAutorizacao", "Pagamento", "Item" })
            {
                sessao.CreateQuery(string.Format("delete from {0} e where e.Venda.Id in {1}", entidade, VendasHomologacao))
                    .SetParameter("ambiente", AmbienteEmissao.Homologacao)
                    .ExecuteUpdate();
            }

            // Sales can point to another sale through VendaOrigem. Clearing those links first lets
            // the final delete remove sales that reference each other.
            sessao.CreateQuery("update Venda v set v.VendaOrigem = null where v.AmbienteEmissao = :ambiente")
                .SetParameter("ambiente", AmbienteEmissao.Homologacao)
                .ExecuteUpdate();

            sessao.CreateQuery("delete from Venda v where v.AmbienteEmissao = :ambiente")
                .SetParameter("ambiente", AmbienteEmissao.Homologacao)
                .ExecuteUpdate();
        }
    }
}
