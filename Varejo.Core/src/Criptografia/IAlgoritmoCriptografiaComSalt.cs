namespace Varejo.Core.Criptografia
{
    /// <summary>
    /// Interface que define o método que algoritmos de criptografia com salt devem possui para executar a criptografia
    /// </summary>
    public interface IAlgoritmoCriptografiaComSalt
    {
        /// <summary>
        /// Criptografa um texto utilizando um salt
        /// </summary>
        /// <param name="texto">Texto a ser criptografado</param>
        /// <param name="salt">Texto utilizado na operação de criptografia</param>
        /// <returns></returns>
        string Criptografar(string texto, string salt);
    }
}
