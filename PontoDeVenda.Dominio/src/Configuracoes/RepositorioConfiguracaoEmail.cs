using System.Linq;
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.Configuracoes.Entidades;

namespace PontoDeVenda.Dominio.Configuracoes
{
    /// <summary>
    /// Only one e-mail configuration is kept, so the first row is the current one.
    /// </summary>
    internal class RepositorioConfiguracaoEmail : Repositorio, IRepositorioConfiguracaoEmail
    {
        public void Salvar(ConfiguracaoEmail configuracaoEmail)
        {
            SalvarOuAtualizar(configuracaoEmail);
        }

        public ConfiguracaoEmail ObterConfiguracaoEmailAtual()
        {
            return ObterTodos<ConfiguracaoEmail>().FirstOrDefault();
        }
    }
}
