/*
 * Sends a GDI print document to a printer. IDestinadoresImpressao chooses the printer name for the
 * document from the configuration currently held by the factory. The communicator then handles the
 * send. Nothing is caught here, so errors from resolving the printer or sending the document reach
 * the caller as they are.
 */
namespace PrintService.Impressao.Emissor
{
    using PrintService.Dominio.Entidades.GDI;
    using PrintService.Dominio.Interfaces;
    using PrintService.Dominio.Servico;
    using PrintService.Impressao.Impressao;

    public class EmissorGDIImpressora : IEmissorGDIImpressora
    {
        private readonly IComunicadorImpressoraGDI comunicadorImpressora;
        private readonly IConfiguracoesPrintServiceFactory configuracoesPrintServiceFactory;
        private readonly IDestinadoresImpressao destinadoresImpressao;

        public EmissorGDIImpressora(
            IComunicadorImpressoraGDI comunicadorImpressora,
            IConfiguracoesPrintServiceFactory configuracoesPrintServiceFactory,
            IDestinadoresImpressao destinadoresImpressao)
        {
            this.comunicadorImpressora = comunicadorImpressora;
            this.configuracoesPrintServiceFactory = configuracoesPrintServiceFactory;
            this.destinadoresImpressao = destinadoresImpressao;
        }

        public void Emitir(DocumentoImpressaoGDI documentoImpressaoGdi)
        {
            // Configuration is read on every call, so a change in configuration applies to the
            // next document.
            var nomeImpressoraDestino = this.destinadoresImpressao.BuscarNomeImpressoraDestino(documentoImpressaoGdi, this.configuracoesPrintServiceFactory.ConfiguracoesPrintService);

            this.comunicadorImpressora.Enviar(documentoImpressaoGdi, nomeImpressoraDestino);
        }
    }
}
