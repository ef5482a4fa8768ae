/*
 * Consumer repository over the generic CRUD base. CPF or CNPJ lookups take a long, so leading
 * zeros are not kept. It also offers lookup by foreign id string, page-based listing with an
 * optional name filter and matching counts, a total count, and duplicate checks by CNPJ.
 */
using System.Collections.Generic;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Consumidores
{
    public interface IRepositorioConsumidor : IRepositorioCrud<Consumidor>
    {
        Consumidor BuscarPorCpfOuCnpj(long filtro);
        Consumidor BuscarPorIdEstrangeiro(string idEstrangeiro);
        IList<Consumidor> BuscarPorNomeComPaginacao(int pagina, int quantidadeItensPorPagina, string nomeProcurado);
        IList<Consumidor> BuscarComPaginacao(int pagina, int quantidadeItensPagina);
        long ObterQuantidadeDeConsumidoresComNome(string nomeProcurado);
        long SalvarConsumidor(Consumidor consumidor);
        long ContarConsumidores();
        bool JahExisteUmConsumidorCadastrado(long cnpj);
        bool JahExisteUmConsumidorCadastrado(long id, long cnpj);
    }
}
