namespace Belririx.Core.Exceptions.FennoVoAgente
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Base para as exceções do produto Agente NFCe
    /// </summary>
    public abstract class FennoVoAgenteBaseException<TErroSistema> : BelririxBaseException<TErroSistema> where TErroSistema : IErroSistemaBelririx
    {
        /// <summary>
        /// Construtor default para exceções Base Agente NFCe.
        /// O código de erro deve estar dentro da faixa que começa em 600 e vai até 660.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        protected FennoVoAgenteBaseException(TErroSistema erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.AgenteNFCe)
        {
        }
    }
}
