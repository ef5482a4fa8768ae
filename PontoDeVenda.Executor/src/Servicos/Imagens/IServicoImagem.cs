/*
 * Gets the company logo as an Imagem or saves one from bytes.
 */
using PontoDeVenda.Dominio.Arquivamento;

namespace PontoDeVenda.Executor.Servicos.Imagens
{
    public interface IServicoImagem
    {
        Imagem ObterLogoEmpresa();
        void SalvarLogoEmpresa(byte[] conteudo, string tipoConteudo);
    }
}
