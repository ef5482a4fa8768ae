/*
 * Records the outcome of a command. Sucesso marks success and clears any earlier reason, Falha
 * marks failure and stores the reason, and the last call wins. Before either call the object reads
 * as failed with a null reason, the same as Falha(null).
 */
namespace Varejo.Core.Comandos
{
    /// <summary>
    /// Resultado de um comando
    /// </summary>
    public class ResultadoComando
    {
        /// <summary>
        /// Se o comando foi executado com sucesso
        /// </summary>
        public bool ExecutadoComSucesso { get; private set; }

        /// <summary>
        /// Motivo da falha do comando
        /// </summary>
        public string MotivoFalha { get; private set; }

        /// <summary>
        /// Atribui erro no comando
        /// </summary>
        /// <param name="motivoFalha">Motivo da falha</param>
        public void Falha(string motivoFalha)
        {
            this.ExecutadoComSucesso = false;
            this.MotivoFalha = motivoFalha;
        }

        /// <summary>
        /// Atribui sucesso na execução do comando
        /// </summary>
        public void Sucesso()
        {
            this.ExecutadoComSucesso = true;
            this.MotivoFalha = null;
        }
    }
}
