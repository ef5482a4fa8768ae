/*
 * Saves the database connection settings to a data-contract XML file in the application's base
 * directory and reads them back, and builds a default settings object from appSettings keys.
 * Salvar, Carregar and ExcluirArquivoConfiguracao all resolve the same fixed file name, so what
 * one writes the other reads, and after a delete Carregar returns null. CarregarConfiguracaoPadrao
 * touches no file; its result becomes the stored configuration only if it is passed to Salvar.
 */
using System;
using System.IO;
using System.Configuration;
using System.Reflection;
using System.Runtime.Serialization;
using Belririx.Config.Dominio;
using log4net;

namespace Varejo.BancoDados.Setup
{
    public static class ArmazenadorConfiguracaoBanco
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	    /// <summary>
	    /// Fixed file name, combined with AppDomain's base directory by every read, write and
	    /// delete here.
	    /// </summary>
	    private const string ArquivoConfiguracao = "Varejo.Config";

        public static void Salvar(ConfiguracaoBanco configuracaoBanco)
        {
            var diretorioSalvarConfiguracao = AppDomain.CurrentDomain.BaseDirectory;
            SalvarArquivo(configuracaoBanco, diretorioSalvarConfiguracao);
        }

        private static void SalvarArquivo(ConfiguracaoBanco belririxConfig, string diretorioSalvar)
        {
            var destino = Path.Combine(diretorioSalvar, ArquivoConfiguracao);

            Logger.DebugFormat("Salvando arquivo de configuração em {0}.", destino);
            // FileMode.Create truncates an existing file, so each save fully replaces the previous
            // settings.
            using (var fs = new FileStream(destino, FileMode.Create))
            {
                // DataContractSerializer needs no parameterless constructor, so ConfiguracaoBanco
                // can be written here and read back in CarregarArquivo with the same serializer
                // type.
                var serializador = new DataContractSerializer(typeof(ConfiguracaoBanco));
                serializador.WriteObject(fs, belririxConfig);
                fs.Close();
                Logger.Debug("Arquivo salvo com sucesso");
            }
        }

        public static void ExcluirArquivoConfiguracao()
        {
            var diretorioSalvarConfiguracao = AppDomain.CurrentDomain.BaseDirectory;
            var destino = Path.Combine(diretorioSalvarConfiguracao, ArquivoConfiguracao);
            Logger.DebugFormat("Excluíndo arquivo de configuração {0}.", destino);
            // A missing file is not an error; it is only logged.
            if (File.Exists(destino))
            {
                File.Delete(destino);
                Logger.DebugFormat("Arquivo de configuração excluído.");
            }
            else
            {
                Logger.DebugFormat("Arquivo de configuração não encontrado.");
            }
        }

        public static ConfiguracaoBanco CarregarConfiguracaoPadrao()
        {
            Logger.DebugFormat("Carregando configuração com valores padrão.");
            // A missing key yields a null string that passes straight into the result; only the
            // port and TipoBanco are parsed.
            var servidorString = ConfigurationManager.AppSettings["UrlBancoPadrao"];
            var porta = ObterPortaConfigurada();
            var servico = ConfigurationManager.AppSettings["ServicoBancoPadrao"];
            var baseDados = ConfigurationManager.AppSettings["NomeInstanciaBancoPadrao"];
            var usuario = ConfigurationManager.AppSettings["UsuarioBancoPadrao"];
            var senha = ConfigurationManager.AppSettings["SenhaBancoPadrao"];
            // TipoBanco holds the enum's numeric value. int.Parse throws if the key is missing or
            // not a number, and an out-of-range number still casts to an undefined enum value.
            var tipoBanco = (BancosSuportados)int.Parse(ConfigurationManager.AppSettings["TipoBanco"]);
            return new ConfiguracaoBanco(servidorString, baseDados, usuario, senha, tipoBanco, servico, porta);
        }

        private static int? ObterPortaConfigurada()
        {
            int? porta = null;
            var stringPorta = ConfigurationManager.AppSettings["PortaBancoPadrao"];
            // For example, "1234" gives 1234, while "" or a missing key gives null; text that is
            // not a number makes int.Parse throw.
            if (!string.IsNullOrWhiteSpace(stringPorta))
            {
                porta = int.Parse(stringPorta);                 
            }

            return porta;
        }

        /// <summary>
        /// Returns null when no file exists, which InicializadorNHibernate treats as not
        /// configured.
        /// </summary>
        public static ConfiguracaoBanco Carregar()
        {
            var configuracao = CarregarArquivo();
            return configuracao;
        }

        private static ConfiguracaoBanco CarregarArquivo()
        {
            var diretorioSalvarConfiguracao = AppDomain.CurrentDomain.BaseDirectory;
            var arquivo = Path.Combine(diretorioSalvarConfiguracao, ArquivoConfiguracao);
            if (!File.Exists(arquivo))
                return null;

            Logger.DebugFormat("Carregando configuração de: {0}", arquivo);

            using (var fs = new FileStream(arquivo, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var serializador = new DataContractSerializer(typeof(ConfiguracaoBanco));
                // The 'as' cast turns a root object of another type into null instead of throwing.
                var belririxConfig = serializador.ReadObject(fs) as ConfiguracaoBanco;
                fs.Close();
                Logger.Debug("Configuração carregada com sucesso");
                return belririxConfig;
            }
        }
    }
}
