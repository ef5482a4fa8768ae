/*
 * Public contract that turns a sale, the issuer's data and an emission type code into an NFC-e
 * structure.
 */
namespace NotaConsumidor.EmissaoNota.Conversor
{
    using Dominio.EstruturaParaXml.TNFe;
    using PontoDeVenda.Dominio.EmissaoNFCe;
    using PontoDeVenda.Dominio.Vendas.Entidades;

    public interface IConversorVendaParaNFCe
    {
        TNFev2 Converter(Venda venda, IDadosEmissorNota dadosEmissor, int tipoEmissao);
    }
}
