/*
 * Defines the fixed set of known systems as static readonly instances, created once when the class
 * is first used and then shared by every reader.
 */
using Belririx.Config.Enums;

namespace Belririx.Config.ConfiguracoesEdocs
{
    /// <summary>
    /// Configurações de sistemas do EDOCS
    /// </summary>
    public class ConfiguracoesSistemas
    {
        /// <summary>
        /// The system version and the archiving version are set independently. NFePack and FennoVo
        /// use NH21 themselves but archive with NH33.
        /// </summary>
        public static readonly ConfiguracaoSistema MDFePack = new ConfiguracaoSistema("MDFePack", NHibernateVersion.NH33,
                                                                                new ConfiguracaoArquivamento(NHibernateVersion.NH33 , "ArquivamentoMDFePack"));

        /// <summary>
        /// The archiving key "Arquivamento" is the same string used by NFSePack.
        /// </summary>
        public static readonly ConfiguracaoSistema NFePack = new ConfiguracaoSistema("NFePack", NHibernateVersion.NH21,
                                                                                new ConfiguracaoArquivamento(NHibernateVersion.NH33, "Arquivamento"));

        /// <summary>
        /// Uses NH33 for both the system and its archiving, with the shared key "Arquivamento".
        /// </summary>
        public static readonly ConfiguracaoSistema NFSePack = new ConfiguracaoSistema("NFSePack", NHibernateVersion.NH33,
                                                                                new ConfiguracaoArquivamento(NHibernateVersion.NH33, "Arquivamento"));

        /// <summary>
        /// Uses NH33 for both the system and its archiving, with a key of its own.
        /// </summary>
        public static readonly ConfiguracaoSistema CTePack = new ConfiguracaoSistema("CTePack", NHibernateVersion.NH33,
                                                                                new ConfiguracaoArquivamento(NHibernateVersion.NH33, "ArquivamentoCTePack"));

        /// <summary>
        /// Its archiving key is its own, unlike NFePack, which uses the shared one.
        /// </summary>
        public static readonly ConfiguracaoSistema FennoVo = new ConfiguracaoSistema("FennoVo", NHibernateVersion.NH21,
                                                                                new ConfiguracaoArquivamento(NHibernateVersion.NH33, "ArquivamentoFennoVo"));

        /// <summary>
        /// Built with the name-only constructor, so its NHibernate version and archiving
        /// configuration both read as null; PrintService below is built the same way.
        /// </summary>
        public static readonly ConfiguracaoSistema EmailPack = new ConfiguracaoSistema("EmailPack");

        public static readonly ConfiguracaoSistema PrintService = new ConfiguracaoSistema("PrintService");
    }
}
