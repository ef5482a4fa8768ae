namespace Varejo.Core.Email
{
    /// <summary>
    /// Estrutura de configs de email
    /// </summary>
    public interface IDadosEmail
    {
        /// <summary>
        /// Email do remetente
        /// </summary>
        string EmailRemetente { get; }

        /// <summary>
        /// Nome do remetente, a máscara que aparece no email
        /// </summary>
        string NomeRemetente { get; }

        /// <summary>
        /// Endereço do servidor smtp
        /// </summary>
        string UriServidorSmtp { get; }

        /// <summary>
        /// Senha de autenticacao com o servidor smtp
        /// </summary>
        string SenhaSmtp { get; }

        /// <summary>
        /// Porta do servidor smtp
        /// </summary>
        int PortaSmtp { get; }

        /// <summary>
        /// Se vai usar ssl
        /// </summary>
        bool UsaSsl { get; }
    }
}
