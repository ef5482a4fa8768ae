/*
 * Declares how print destinations are found from the print service settings: a destination for an
 * ObjetoImpressao, a printer name for a GDI document, and a folder for an ObjetoImpressao.
 */
namespace PrintService.Impressao.Impressao
{
    using global::PrintService.Dominio.Configuracao;
    using global::PrintService.Dominio.Entidades;
    using global::PrintService.Dominio.Entidades.GDI;

    public interface IDestinadoresImpressao
    {
        DestinoImpressao BuscarNomeImpressoraDestino(ObjetoImpressao objetoImpressao, ConfiguracoesPrintService configuracoesPrintService);

        string BuscarNomeImpressoraDestino(DocumentoImpressaoGDI documentoImpressaoGdi, ConfiguracoesPrintService configuracoesPrintService);

        string BuscarPastaDestino(ObjetoImpressao objetoImpressao, ConfiguracoesPrintService configuracoesPrintService);
    }
}
