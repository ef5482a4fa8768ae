/*
 * Maps Arquivo to the ARQUIVO table, with CONTEUDO required and its length set to int.MaxValue.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Arquivamento
{
    public class ArquivoMap : MapeamentoBase<Arquivo>
    {
        public ArquivoMap()
            : base("ARQUIVO")
        {
            Map(a => a.Conteudo, "CONTEUDO").Length(int.MaxValue).Not.Nullable();
        }
    }
}
