namespace Varejo.Core.Email
{
    /// <summary>
    /// Quem testa a conexão com um servidor smtp
    /// </summary>
    public interface ITestadorConexaoSmtp
    {
        /// <summary>
        /// Testa a conexão com um servidor smtp dadas as configs
        /// </summary>
        /// <param name="dadosEmail">Estruturas de configs de smtp</param>
        void TestarConexao(IDadosEmail dadosEmail);
    }
}
