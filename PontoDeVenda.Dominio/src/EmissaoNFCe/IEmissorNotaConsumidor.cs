/*
 * Consumer note issuer contract: issues a note for a sale, or resends one issued in contingency.
 */
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    public interface IEmissorNotaConsumidor
    {
        IResultadoEmissaoNota Emitir(Venda venda);
        IResultadoReenvioNotaEmitidaEmContingencia ReenviarNotaEmitidaEmContingencia(Venda venda);
    }
}
