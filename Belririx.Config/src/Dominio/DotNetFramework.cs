namespace Belririx.Config.Dominio
{
    /// <summary>
    /// Versão do .Net Framework.
    /// </summary>
    public enum DotNetFramework
    {
        /// <summary>
        /// v 2.0
        /// </summary>
        v20 = 0,

        /// <summary>
        /// v 4.0
        /// </summary>
        v40 = 1
    }
}
