/*
 * Outside code can set the proxy values only through the public constructor. The protected
 * parameterless constructor and the protected setters let the component be filled in from the
 * database row.
 */
namespace PontoDeVenda.Dominio.Configuracoes.Entidades
{
    /// <summary>
    /// Proxy settings; Senha holds the stored ciphertext.
    /// </summary>
    public class ConfiguracaoProxy : IInformacoesProxy
    {
        protected ConfiguracaoProxy()
        {
        }

        /// <summary>
        /// Stores the arguments as given, with no validation or encryption, so senha is kept
        /// exactly as passed.
        /// </summary>
        public ConfiguracaoProxy(bool ativo, string enderecoServidor, string usuario, string senha)
        {
            Ativo = ativo;
            EnderecoServidor = enderecoServidor;
            Usuario = usuario;
            Senha = senha;
        }

        public virtual bool Ativo { get; protected set; }

        public virtual string EnderecoServidor { get; protected set; }

        public virtual string Usuario { get; protected set; }

        public virtual string Senha { get; protected set; }
    }
}
