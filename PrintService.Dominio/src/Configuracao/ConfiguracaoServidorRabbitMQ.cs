/*
 * Connection settings for the message-queue server: address, port, credentials and virtual host.
 */
namespace PrintService.Dominio.Configuracao
{
    public class ConfiguracaoServidorRabbitMQ
    {
        public string EnderecoServidor { get; set; }

        public int Porta { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }

        public string VirtualHost { get; set; }

        /// <summary>
        /// Only the port gets a default here, 5672, the standard AMQP port. Address, user, password
        /// and virtual host stay null until set.
        /// </summary>
        public ConfiguracaoServidorRabbitMQ()
        {
            Porta = 5672;
        }

        public ConfiguracaoServidorRabbitMQ(string enderecoServidor, int porta, string usuario, string senha, string virtualHost)
        {
            EnderecoServidor = enderecoServidor;
            Porta = porta;
            Usuario = usuario;
            Senha = senha;
            VirtualHost = virtualHost;
        }
    }
}
