namespace Varejo.Core.Excecoes
{
    /// <summary>
    /// Um erro no sistema
    /// </summary>
    public interface IErroVarejo
    {
        /// <summary>
        /// Codigo do erro, outros utilizarao esse código para localizar o erro
        /// </summary>
        int Codigo { get; }

        /// <summary>
        /// Mensagem do erro, deve ser amigável
        /// </summary>
        string Mensagem { get; }

        /// <summary>
        /// Possível correcao para o erro
        /// </summary>
        string Correcao { get; }
    }
}
