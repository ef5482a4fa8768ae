namespace Belririx.Core.Exceptions.BelririxCommons
{
    using Belririx.Core.Erro;

    /// <summary>
    /// Excessão lançada quando um campo é recuperado como data em um formátação diferente do formato de data internacional
    /// para permitir que esta data possa ser corretamento interpretada.
    /// </summary>
    public class FormatoDeDataHoraInvalidaException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Construtor da exeção informando que a data passada possui uma formatação inválida para ser recuperada
        /// dentro de um formato internacional
        /// </summary>
        /// <param name="dataInformada">Data informada</param>
        /// <param name="campo">Campo da data informada</param>
        public FormatoDeDataHoraInvalidaException(string dataInformada, string campo)
            : base(ErroBelririxCommonsFactory.FormatoDeDataHoraInvalida(dataInformada,campo))
        {
        }
    }
}
