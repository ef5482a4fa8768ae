/*
 * Saves, loads and deletes Arquivo rows by id.
 */
using Belririx.NHibernate.Repositorios;

namespace PontoDeVenda.Dominio.Arquivamento
{
    internal class RepositorioArquivo : Repositorio, IRepositorioArquivo
    {
        public long Salvar(Arquivo arquivo)
        {
            SalvarOuAtualizar(arquivo);
            // Returns the id as it stands after SalvarOuAtualizar has run.
            return arquivo.Id;
        }

        public Arquivo Obter(long id)
        {
            return Obter<Arquivo>(id);
        }

        public void Excluir(long id)
        {
            Remover<Arquivo>(id);
        }
    }
}
