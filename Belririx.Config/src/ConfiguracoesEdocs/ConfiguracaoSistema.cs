/*
 * Describes one system by name, with an optional NHibernate version and optional archiving
 * settings; which constructor is used decides which of these get values.
 */
using Belririx.Config.Enums;

namespace Belririx.Config.ConfiguracoesEdocs
{
    public class ConfiguracaoSistema
    {
        public string NomeSistema { get; private set; }

        public ConfiguracaoArquivamento ConfiguracaoArquivamento { get; private set; }

        public NHibernateVersion? VersaoNHibernate { get; private set; }

        /// <summary>
        /// Only the name is set here, so VersaoNHibernate and ConfiguracaoArquivamento both stay
        /// null.
        /// </summary>
        public ConfiguracaoSistema(string nomeSistema)
        {
            NomeSistema = nomeSistema;
        }

        /// <summary>
        /// Chains to the three-argument constructor, giving a system with a version but a null
        /// ConfiguracaoArquivamento.
        /// </summary>
        public ConfiguracaoSistema(string nomeSistema, NHibernateVersion versaoNHibernate)
            : this(nomeSistema, versaoNHibernate, null)
        {
        }

        public ConfiguracaoSistema(string nomeSistema, NHibernateVersion versaoNHibernate, ConfiguracaoArquivamento configuracaoArquivamento)
        {
            NomeSistema = nomeSistema;
            ConfiguracaoArquivamento = configuracaoArquivamento;
            VersaoNHibernate = versaoNHibernate;
        }
    }
}
