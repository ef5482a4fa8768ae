/*
 * Reads a manifest's details and reports whether the manifest file exists.
 */
namespace PrintService.Impressao.Servicos
{
    using log4net;

    using PrintService.Impressao.ObjetosDeValor;

    public interface ILeitorManifesto
    {
        DetalhesManifesto Ler();

        bool ExisteArquivoManifesto();
    }
}
