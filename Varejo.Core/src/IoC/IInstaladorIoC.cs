namespace Varejo.Core.IoC
{
    /// <summary>
    /// Efetua registros em um container de dependências
    /// </summary>
    public interface IInstaladorIoC
    {
        /// <summary>
        /// Instala registros no container
        /// </summary>
        /// <param name="container">Container a ser usado</param>
        void Instalar(IContainerIoC container);
    }
}
