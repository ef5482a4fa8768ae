/*
 * Contract that stores the authorization XML document returned for a sale's consumer note.
 */
using System.Xml;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe
{
    public interface IArmazenadorNFCe
    {
        void ArmazenarXmlAutorizado(XmlDocument xmlAutorizacao, Venda venda);
    }
}
