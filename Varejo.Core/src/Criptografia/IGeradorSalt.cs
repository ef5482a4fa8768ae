namespace Varejo.Core.Criptografia
{
    /// <summary>
    /// Abstração de geradores de salt para criptografias com salt
    /// </summary>
    public interface IGeradorSalt
    {
        /// <summary>
        /// Gera uma string randomica
        /// </summary>
        /// <returns></returns>
        string GerarSalt();
    }
}
