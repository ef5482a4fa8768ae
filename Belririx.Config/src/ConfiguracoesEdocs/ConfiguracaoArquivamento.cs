/*
 * Holds the NHibernate version and the archiving key string for one system; both are set only by
 * the constructor and cannot change afterwards.
 */
using Belririx.Config.Enums;

namespace Belririx.Config.ConfiguracoesEdocs
{
    public class ConfiguracaoArquivamento
    {
        public NHibernateVersion VersaoNHibernate { get; private set; }

        public string ChaveArquivamento { get; private set; }

        public ConfiguracaoArquivamento(NHibernateVersion versaoNHibernate, string chaveArmazenamento)
        {
            VersaoNHibernate = versaoNHibernate;
            ChaveArquivamento = chaveArmazenamento;
        }
    }
}
