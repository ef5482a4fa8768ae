/*
 * Holds the connection settings for one database: type, server, credentials, port, service, extra
 * properties, and how a custom connection string is used; InformacoesAcessoABanco reads these
 * fields to build a connection string.
 */
using System;

namespace Belririx.Config.Dominio
{
    [Serializable]
    public class ConfigBancoDados
    {
        /// <summary>
        /// Used as the Oracle port when Porta has no value.
        /// </summary>
        public const int PORTA_PADRAO_ORACLE = 1521;

        public ConfigBancoDados()
        {
            NHibernateVersion = Enums.NHibernateVersion.NH21;
            Propriedades = new PropriedadesConfigBancoDados();
        }

        public BancosSuportados TipoDoBanco { get; set; }

        public string Owner { get; set; }

        public string EnderecoDoServidor { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }

        /// <summary>
        /// Null means no port is set: most connection formats then leave the port out, while Oracle
        /// falls back to 1521.
        /// </summary>
        public int? Porta { get; set; }

        public string Servico { get; set; }

        public PropriedadesConfigBancoDados Propriedades { get; private set; }

        public UtilizacaoDaConnectionStringOriginal UtilizacaoDaConnectionStringOriginal { get; set; }

        public string StringConexaoPersonalizada { get; set; }

        public Enums.NHibernateVersion NHibernateVersion { get; set; }

        /// <summary>
        /// Copies every setting except NHibernateVersion, which stays as it was on the target;
        /// Propriedades is assigned by reference, so afterwards both instances share one
        /// dictionary.
        /// </summary>
        public void CopiarPara(ConfigBancoDados para)
        {
            para.TipoDoBanco = TipoDoBanco;
            para.Owner = Owner;
            para.EnderecoDoServidor = EnderecoDoServidor;
            para.Usuario = Usuario;
            para.Senha = Senha;
            para.Porta = Porta;
            para.Servico = Servico;
            para.Propriedades = Propriedades;
            para.UtilizacaoDaConnectionStringOriginal = UtilizacaoDaConnectionStringOriginal;
            para.StringConexaoPersonalizada = StringConexaoPersonalizada;
        }
    }
}
