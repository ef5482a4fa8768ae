/*
 * Starts NHibernate from the saved settings file. Inicializar loads the file through
 * ArmazenadorConfiguracaoBanco, converts it with ConfiguracoesBancoDados, and then initialises the
 * session factory with the mapping assemblies supplied by the caller. EstaConfigurado reads the
 * same file, so calling it first tells whether Inicializar will get past the configuration check.
 */
using System;
using System.Reflection;
using FluentNHibernate.Cfg;
using Belririx.Config.Dominio;
using Belririx.Core;
using Belririx.NHibernate;
using Belririx.NHibernate.SessionStorages;
using log4net;
using Varejo.BancoDados.Setup.Mapeamentos;
using Varejo.Core.Excecoes;
using InformacoesAcessoABanco = Belririx.Config.Dominio.InformacoesAcessoABanco;

namespace Varejo.BancoDados.Setup
{
    public class InicializadorNHibernate
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool EstaConfigurado()
        {
            // This deserialises the whole file just to test for it, so an unreadable file throws
            // here rather than returning false.
            return ArmazenadorConfiguracaoBanco.Carregar() != null;
        }

        public static void Inicializar(IAssembliesMapeamento assembliesMapeamento)
        {
            var configuracaoBanco = ArmazenadorConfiguracaoBanco.Carregar();

            if (configuracaoBanco == null)
            {
                Logger.Debug("NHibernate não inicializado porque não foi encontrando um arquivo de configuração.");
                // A missing file is reported with the error built by
                // Login.InformacoesLoginInvalidas, not with a configuration-specific error.
                throw new ErroVarejoException(Core.Excecoes.ErrosVarejo.Login.InformacoesLoginInvalidas());
            }
            
            var infosAcessoBanco = ConfiguracoesBancoDados.ObterInformacoesAcessoAoBanco(configuracaoBanco);

            Inicializar(infosAcessoBanco, assembliesMapeamento);
        }

        private static void Inicializar(InformacoesAcessoABanco infosAcessoBanco, IAssembliesMapeamento assembliesMapeamento)
        {
            try
            {
                var nomeArquivosBelririxAssembly = assembliesMapeamento.LocalizacaoDosArquivos();
                // Sessions go to a ThreadSessionStorage under the key nhibernate.current_session,
                // and the mapping assemblies are passed as file paths.
                NHibernateSessionFactory.Init("nhibernate.current_session", new ThreadSessionStorage(), nomeArquivosBelririxAssembly, infosAcessoBanco);
            }
            catch (Exception e)
            {
                Logger.Fatal("Erro ao inicializar o banco de dados", e);
                // The bare throw rethrows after logging and keeps the original stack trace.
                throw;
            }
        }
    }
}
