namespace Varejo.Core.Ambiente
{
    /// <summary>
    /// Ambiente de execução do app
    /// </summary>
    public interface IAmbienteExecucao
    {
        /// <summary>
        /// Se a flag está em tela é porque o ambiente de execução é de desenvolvimento
        /// </summary>
        bool EhAmbienteDesenvolvimento { get; }
    }
}
