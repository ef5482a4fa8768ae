/*
 * Repository contract that saves, loads and deletes stored files by long id.
 */
namespace PontoDeVenda.Dominio.Arquivamento
{
    public interface IRepositorioArquivo
    {
		long Salvar(Arquivo arquivo);
		Arquivo Obter(long id);
		void Excluir(long id);
    }
}
