namespace Belririx.Core.Exceptions.FennoVoAgente
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Base para as exceções do produto Agente NFCe
    /// </summary>
    public abstract class FennoVoAgenteBloqueioException<TErroSistema> : BelririxBaseException<TErroSistema> where TErroSistema : IErroSistemaBelririx
    {
        /// <summary>
        /// Construtor default para exceções Base Agente NFCe.
        /// O código de erro deve estar dentro da faixa de erros especiais do Agente NFCe que começa em 661 e vai até 699.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected FennoVoAgenteBloqueioException(TErroSistema erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.AgenteNFCeBloqueio)
        {
        }
    }
}
