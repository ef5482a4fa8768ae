/*
 * Holds the sender identity and SMTP connection settings returned as email configuration.
 */
namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class ConfiguracaoEmailResponseModel
    {
        public string EmailRemetente { get; set; }
        public string NomeRemetente { get; set; }
        public string SenhaSmtp { get; set; }
        public string UriServidorSmtp { get; set; }
        /// <summary>
        /// Not nullable, so an unset port reads as zero.
        /// </summary>
        public int PortaSmtp { get; set; }
        public bool UsaSsl { get; set; }
    }
}
