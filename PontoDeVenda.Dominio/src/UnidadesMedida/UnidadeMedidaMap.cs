using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.UnidadesMedida
{
    public class UnidadeMedidaMap : MapeamentoBase<UnidadeMedida>
    {
        public UnidadeMedidaMap()
            : base("UNIDADE_MEDIDA")
        {
            // The note's uCom/uTrib hold at most six characters.
            Map(u => u.Descricao, "DESCRICAO").Not.Nullable().Length(6);
        }
    }
}
