/*
 * Plain settings holder for one database connection. ArmazenadorConfiguracaoBanco saves and loads
 * it, and ConfiguracoesBancoDados maps it into NHibernate settings.
 */
using System;
using Belririx.Config.Dominio;

namespace Varejo.BancoDados.Setup
{
    [Serializable]
    public class ConfiguracaoBanco
    {
        public string Servico { get; set; }
        public int? Porta { get; set; }
        public string Url { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public BancosSuportados TipoBanco { get; set; }
        public string NomeInstancia { get; set; }

        /// <summary>
        /// The parameter order differs from the property order: callers pass url, instance, user,
        /// password, type, service, then port.
        /// </summary>
        public ConfiguracaoBanco(string url, string nomeInstancia, string usuario, string senha,
            BancosSuportados tipoBanco, string servico, int? porta)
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
