namespace PrintService.Dominio.Configuracao
{
    /// <summary>
    /// Queue settings, read from and written to the XML file.
    /// </summary>
    public class ConfiguracaoRabbitMQ
    {
        public string IdentificadorPrintService
        {
            get; set;
        }

        /// <summary>
        /// The constructor's values stand until the file gives the server's own.
        /// </summary>
        public ConfiguracaoServidorRabbitMQ ConfiguracaoServidorRabbitMq { get; set; }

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
