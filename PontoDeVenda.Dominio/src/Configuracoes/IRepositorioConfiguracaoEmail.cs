/*
 * Stores an email configuration and returns the current one; no id is passed or returned.
 */
using PontoDeVenda.Dominio.Configuracoes.Entidades;

namespace PontoDeVenda.Dominio.Configuracoes
{
    public interface IRepositorioConfiguracaoEmail
    {
        void Salvar(ConfiguracaoEmail configuracaoEmail);
        ConfiguracaoEmail ObterConfiguracaoEmailAtual();
    }
}
