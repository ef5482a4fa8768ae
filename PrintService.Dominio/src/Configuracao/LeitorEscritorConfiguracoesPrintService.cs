/*
 * Reads and writes the print service's settings as XML, using a file at a fixed name in the
 * application's base directory. GravarConfiguracoes serializes the whole ConfiguracoesPrintService
 * to that path. LerConfiguracoes loads the same path into an XmlDocument and hands it to the
 * deserializer, so what one writes the other reads.
 */
using System;
using System.IO;
using System.Xml;
using Belririx.Core.Dominio.Servicos.Xml;
using PrintService.Dominio.Servico;

namespace PrintService.Dominio.Configuracao
{
    public class LeitorEscritorConfiguracoesPrintService : ILeitorEscritorConfiguracoesPrintService
    {
        private readonly ISerializador serializador;
        private readonly IDeserializador deserializador;
        /// <summary>
        /// Resolved under the AppDomain base directory, not the working directory, so a process
        /// started from another folder still finds the file.
        /// </summary>
        private readonly String localArquivoConfiguracoes = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NomeArquivoConfiguracoes);

        public LeitorEscritorConfiguracoesPrintService(ISerializador serializador, IDeserializador deserializador)
        {
            this.serializador = serializador;
            this.deserializador = deserializador;
        }

        public static string NomeArquivoConfiguracoes
        {
            get { return "ServiceConfigurations.config"; }
        }

        public void GravarConfiguracoes(ConfiguracoesPrintService configuracoesPrintService)
        {
            serializador.SerializarXml(configuracoesPrintService, string.Empty).Save(localArquivoConfiguracoes);
        }

        public ConfiguracoesPrintService LerConfiguracoes()
        {
            try
            {
                // A null XmlResolver stops the loader from fetching external entities or DTDs that
                // the file refers to.
                var xmlDocument = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                xmlDocument.Load(localArquivoConfiguracoes);
                return deserializador.DeserializarXml<ConfiguracoesPrintService>(xmlDocument);
            }
            catch (FileNotFoundException)
            {
                // A missing file propagates unchanged so callers can tell it apart. A missing
                // directory raises DirectoryNotFoundException, which is not caught here and falls
                // to the general handler below.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure becomes a general Exception that carries only the original
                // message text.
                throw new Exception(String.Format("Falha ao carregar o arquivo de configuração. Excessão: {0}", ex.Message));
            }
        }
    }
}
