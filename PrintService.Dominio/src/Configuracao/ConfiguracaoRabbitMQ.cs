using System.Xml.Serialization;

namespace PrintService.Dominio.Configuracao
{
    /// <summary>
    /// Queue settings; only the identifier is written to the XML file.
    /// </summary>
    public class ConfiguracaoRabbitMQ
    {
        public string IdentificadorPrintService
        {
            get; set;
        }

        /// <summary>
        /// Excluded from XML, so the server values always come from the constructor, never from the
        /// file.
        /// </summary>
        [XmlIgnore]
        public ConfiguracaoServidorRabbitMQ ConfiguracaoServidorRabbitMq { get; private set; }

        public ConfiguracaoRabbitMQ()
        {
            ConfiguracaoServidorRabbitMq = new ConfiguracaoServidorRabbitMQ("rabbit.example", 5672, "printservice", "RABBITMQ_SENHA", "printservice");
        }

        /// <summary>
        /// Null or empty identifier means the queue is not configured.
        /// </summary>
        public bool EstaConfigurado()
        {
            return !string.IsNullOrEmpty(IdentificadorPrintService);
        }
    }
}
