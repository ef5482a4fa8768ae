/*
 * Reads and saves voiding records. The paged read returns one page together with the total count,
 * and since no filter is applied the total covers every record.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Inutilizacoes
{
    /// <summary>
    /// Pages are numbered from 1, newest first.
    /// </summary>
    internal class RepositorioInutilizacoes : Repositorio, IRepositorioInutilizacoes
    {
        public ResultadoConsultaPaginada<Inutilizacao> BuscarTodosPaginados(int pagina, int quantidadeRegistrosPorPagina)
        {
            return new ResultadoConsultaPaginada<Inutilizacao>
            {
                TotalRegistros = Contar<Inutilizacao>(),
                Registros = BuscarTodosPaginados(pagina, quantidadeRegistrosPorPagina, new List<Expression<Func<Inutilizacao, bool>>>(),
                    new Dictionary<Expression<Func<Inutilizacao, object>>, bool> { { i => i.Id, false } })
            };
        }

        public void Salvar(Inutilizacao inutilizacao)
        {
            // The same call inserts a new record or updates one already saved.
            SalvarOuAtualizar(inutilizacao);
        }
    }
}
