namespace PontoDeVenda.Executor.Sistema.Servicos
{
    /// <summary>
    /// Certificate problem codes named in PoliticaCertificados' log lines.
    /// </summary>
    public enum CertificateProblem
    {
        Unspecified = 0
    }
}
