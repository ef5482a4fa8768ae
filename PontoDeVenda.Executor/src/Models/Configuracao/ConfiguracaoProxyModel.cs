/*
 * Proxy settings nested inside ConfiguracaoModel. The address, user and password are required only
 * while Ativo is true.
 */
namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class ConfiguracaoProxyModel
    {
        public bool Ativo { get; set; }

        public string EnderecoServidor { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }
    }
}
