namespace Varejo.Core.Criptografia
{
    /// <summary>
    /// Gera os salts randomicos de uma senha
    /// </summary>
    public interface IGeradorSalt
    {
        /// <summary>
        /// Gera o salt
        /// </summary>
        string GerarSalt();
    }
}
