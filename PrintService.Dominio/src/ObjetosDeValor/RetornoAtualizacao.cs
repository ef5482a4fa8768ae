/*
 * Reports the outcome of an update of the print service as a success flag and a message. Both are
 * set once in the constructor and have private setters, so other code cannot change them later.
 */
namespace PrintService.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Retorno da Atualização do Print Service.
    /// </summary>
    public class RetornoAtualizacao
    {
        public RetornoAtualizacao(bool sucesso, string mensagem)
        {
            Sucesso = sucesso;
            Mensagem = mensagem;
        }

        /// <summary>
        /// Indica se foi realizada a atualização com exito.
        /// </summary>
        public bool Sucesso { get; private set; }

        /// <summary>
        /// Mensagem relacionada ao retorno da atualização.
        /// </summary>
        public string Mensagem { get; private set; }
    }    
}
