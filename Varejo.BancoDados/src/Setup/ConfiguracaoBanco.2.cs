/*
 * Holds the connection settings for a database (address, port, service, instance, user, password
 * and database type) as a serializable object filled by setters or the full constructor.
 */
using System;
using Belririx.Config.Dominio;

namespace Varejo.BancoDados.Setup
{
    [Serializable]
    public class ConfiguracaoBanco
    {
        public string Url { get; set; }

        /// <summary>
        /// Nullable, so a configuration may carry no port.
        /// </summary>
        public int? Porta { get; set; }

        public string Servico { get; set; }

        public string NomeInstancia { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }

        public BancosSuportados TipoBanco { get; set; }

        public ConfiguracaoBanco()
        {
        }

        /// <summary>
        /// Servico and porta stay null when omitted; each argument is assigned unchecked.
        /// </summary>
        public ConfiguracaoBanco(string url, string nomeInstancia, string usuario, string senha, BancosSuportados tipoBanco, string servico = null, int? porta = null)
        {
            Url = url;
            NomeInstancia = nomeInstancia;
            Porta = porta;
            Usuario = usuario;
            Senha = senha;
            TipoBanco = tipoBanco;
            Servico = servico;
        }
    }
}
