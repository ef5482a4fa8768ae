namespace PrintService.Impressao.Impressao
{
    using PrintService.Dominio.Configuracao;
    using PrintService.Dominio.Entidades;
    using PrintService.Dominio.Entidades.GDI;

    public interface IDestinadoresImpressao
    {
        DestinoImpressao BuscarNomeImpressoraDestino(ObjetoImpressao objetoImpressao, ConfiguracoesPrintService configuracoesPrintService);

        string BuscarNomeImpressoraDestino(DocumentoImpressaoGDI documentoImpressaoGdi, ConfiguracoesPrintService configuracoesPrintService);

        string BuscarPastaDestino(ObjetoImpressao objetoImpressao, ConfiguracoesPrintService configuracoesPrintService);
    }
}
