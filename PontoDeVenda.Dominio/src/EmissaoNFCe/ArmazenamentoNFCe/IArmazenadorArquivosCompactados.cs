/*
 * Stores an Arquivo and reads a stored file back by id, either as XML text or as raw bytes.
 */
using PontoDeVenda.Dominio.Arquivamento;

namespace PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe
{
    public interface IArmazenadorArquivosCompactados
    {
        void Armazenar(Arquivo arquivo);
        string ObterConteudoXml(long idArquivo);
        byte[] ObterConteudoArquivo(long idArquivo);
    }
}
