/*
 * Builds email attachments for a sale: the authorized note as XML and as PDF, and the cancelled
 * note as XML.
 */
using Belririx.Email.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    public interface IGeradorAnexosEmailNFCe
    {
        IAnexoEmail CriarXmlNotaAutorizada(Venda venda);
        IAnexoEmail CriarPdfNotaAutorizada(Venda venda);
        IAnexoEmail CriarXmlNotaCancelada(Venda venda);
    }
}
