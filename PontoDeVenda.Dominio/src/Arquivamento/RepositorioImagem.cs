/*
 * Saves images together with their files, finds the latest company logo, and deletes an image
 * along with its file.
 */
using Belririx.NHibernate.Repositorios;

namespace PontoDeVenda.Dominio.Arquivamento
{
    internal class RepositorioImagem : Repositorio, IRepositorioImagem
    {
        public long Salvar(Imagem imagem)
        {
            // The file is saved first because IMAGEM.ARQUIVO_ID is required and points to it.
            SalvarOuAtualizar(imagem.Arquivo);
            SalvarOuAtualizar(imagem);
            return imagem.Id;
        }

        public Imagem Obter(long id)
        {
            return Obter<Imagem>(id);
        }

        /// <summary>
        /// The most recently saved logo.
        /// </summary>
        public Imagem ObterLogoEmpresa()
        {
            return BuscarMaisRecente<Imagem>(i => i.Tipo == TipoImagem.LogoEmpresa);
        }

        /// <summary>
        /// Removes the image and its file.
        /// </summary>
        public void Excluir(long id)
        {
            var imagem = Obter<Imagem>(id);
            // The image row is removed before its file, since IMAGEM references ARQUIVO.
            Remover(imagem);
            Remover(imagem.Arquivo);
        }
    }
}
