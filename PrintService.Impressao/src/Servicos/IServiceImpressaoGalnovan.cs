namespace PrintService.Impressao.Servicos
{
    /// <summary>
    /// Prints the files waiting in the remote folders named by the manifest.
    /// </summary>
    public interface IServiceImpressaoGalnovan
    {
        void Executar();
    }
}
