namespace Varejo.Core.Criptografia
{
    /// <summary>
    /// Algoritmo de criptografia que usa salt
    /// </summary>
    public interface IAlgoritmoCriptografiaComSalt
    {
        /// <summary>
        /// Criptografa um texto usando salt
        /// </summary>
        string Criptografar(string texto, string salt);
    }
}
