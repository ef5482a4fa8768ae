/*
 * Image repository keyed by long id, with a separate lookup for the company logo; TipoImagem tells
 * logo images apart from general-use ones.
 */
namespace PontoDeVenda.Dominio.Arquivamento
{
    public interface IRepositorioImagem
    {
        long Salvar(Imagem imagem);
        Imagem Obter(long id);
        Imagem ObterLogoEmpresa();
        void Excluir(long id);
    }

    public enum TipoImagem
    {
        LogoEmpresa,
        UsoGeral
    }
}
