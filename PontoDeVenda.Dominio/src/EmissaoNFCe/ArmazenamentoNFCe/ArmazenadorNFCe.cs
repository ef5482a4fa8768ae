/*
 * Compresses the authorization XML with CompactarXml, saves it as an Arquivo through the
 * compressed-file store, and writes the new file's id onto the sale's note.
 */
using System.Xml;
using Belririx.Core.Dominio.Servicos.Xml;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe
{
    /// <summary>
    /// Keeps the authorized XML compressed and links it to the sale's note.
    /// </summary>
    internal class ArmazenadorNFCe : IArmazenadorNFCe
    {
        private readonly IArmazenadorArquivosCompactados armazenadorArquivosCompactados;
        private readonly ICompactadorDescompactador compactadorDescompactador;

        public ArmazenadorNFCe(IArmazenadorArquivosCompactados armazenadorArquivosCompactados, ICompactadorDescompactador compactadorDescompactador)
        {
            this.armazenadorArquivosCompactados = armazenadorArquivosCompactados;
            this.compactadorDescompactador = compactadorDescompactador;
        }

        public void ArmazenarXmlAutorizado(XmlDocument xmlAutorizacao, Venda venda)
        {
            var arquivo = new Arquivo(compactadorDescompactador.CompactarXml(xmlAutorizacao));
            armazenadorArquivosCompactados.Armazenar(arquivo);
            // The sale itself is not saved here, so the caller must persist it for the link to be
            // kept. GerenciadorCancelamento does this through RegistrarCancelamento.
            venda.Nota.IdArquivoAutorizacao = arquivo.Id;
        }
    }
}
