/*
 * Invalidation coordinator contract. It pages stored invalidations, invalidates a series range
 * with a reason and returns the record, and records an invalidation for a sale whose number went
 * unused, using data and a result already obtained.
 */
using Varejo.BancoDados;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Inutilizacoes
{
    public interface IGerenciadorInutilizacoes
    {
        ResultadoConsultaPaginada<Inutilizacao> BuscarInutilizacoesPaginadas(int pagina, 
            int quantidadeItensPorPagina);

        Inutilizacao InutilizarNumeracao(string motivo, int serie, int numeracaoInicio, int numeracaoFim);

        void GerarInutilizacaoParaNumeracaoNaoUtilizada(Venda venda, IDadosNotaNaoUtilizada dadosInutilizacao,
            IResultadoInutilizacao resultadoInutilizacao);
    }
}
