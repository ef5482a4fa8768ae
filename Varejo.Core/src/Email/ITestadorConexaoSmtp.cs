namespace Varejo.Core.Email
{
    /// <summary>
    /// Interface para testador da conexão com um SMTP
    /// </summary>
    public interface ITestadorConexaoSmtp
    {
        /// <summary>
        /// Tenta realizar conexão com um SMTP
        /// </summary>
        /// <param name="dadosEmail"></param>
        void TestarConexao(IDadosEmail dadosEmail);
    }
}
