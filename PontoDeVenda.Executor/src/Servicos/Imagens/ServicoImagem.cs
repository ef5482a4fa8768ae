/*
 * Reads and replaces the company logo through the image repository. The new content bytes are
 * wrapped in an Arquivo and tagged TipoImagem.LogoEmpresa.
 */
using PontoDeVenda.Dominio.Arquivamento;

namespace PontoDeVenda.Executor.Servicos.Imagens
{
    /// <summary>
    /// Keeps one company logo: saving a new one removes the previous one.
    /// </summary>
    public class ServicoImagem : IServicoImagem
    {
        private readonly IRepositorioImagem repositorioImagem;

        public ServicoImagem(IRepositorioImagem repositorioImagem)
        {
            this.repositorioImagem = repositorioImagem;
        }

        public Imagem ObterLogoEmpresa()
        {
            return repositorioImagem.ObterLogoEmpresa();
        }

        public void SalvarLogoEmpresa(byte[] conteudo, string tipoConteudo)
        {
            // The old logo is deleted before the new one is saved. When there is no earlier logo,
            // only the save runs.
            var logoAnterior = repositorioImagem.ObterLogoEmpresa();
            if (logoAnterior != null)
                repositorioImagem.Excluir(logoAnterior.Id);

            repositorioImagem.Salvar(new Imagem(new Arquivo(conteudo), tipoConteudo, TipoImagem.LogoEmpresa));
        }
    }
}
