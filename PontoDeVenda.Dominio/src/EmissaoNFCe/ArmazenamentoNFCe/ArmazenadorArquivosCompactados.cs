/*
 * Thin layer between the file repository and the compressor. Armazenar saves an Arquivo unchanged,
 * and the two readers load a file by id and decompress it.
 */
using Belririx.Core.Dominio.Servicos.Xml;
using PontoDeVenda.Dominio.Arquivamento;

namespace PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe
{
    /// <summary>
    /// Files given here already hold compressed content; reading gives it back uncompressed.
    /// </summary>
    internal class ArmazenadorArquivosCompactados : IArmazenadorArquivosCompactados
    {
        private readonly IRepositorioArquivo repositorioArquivo;
        private readonly ICompactadorDescompactador compactadorDescompactador;

        public ArmazenadorArquivosCompactados(IRepositorioArquivo repositorioArquivo, ICompactadorDescompactador compactadorDescompactador)
        {
            this.repositorioArquivo = repositorioArquivo;
            this.compactadorDescompactador = compactadorDescompactador;
        }

        public void Armazenar(Arquivo arquivo)
        {
            repositorioArquivo.Salvar(arquivo);
        }

        /// <summary>
        /// Pairs with CompactarXml and returns the XML as text. Used for files stored by
        /// ArmazenadorNFCe and RegistrarCancelamento.
        /// </summary>
        public string ObterConteudoXml(long idArquivo)
        {
            return compactadorDescompactador.Descompactar(repositorioArquivo.Obter(idArquivo).Conteudo);
        }

        /// <summary>
        /// Pairs with CompactarArquivo and returns raw bytes. ProvedorCertificado reads certificate
        /// files through it.
        /// </summary>
        public byte[] ObterConteudoArquivo(long idArquivo)
        {
            return compactadorDescompactador.DescompactarArquivo(repositorioArquivo.Obter(idArquivo).Conteudo);
        }
    }
}
