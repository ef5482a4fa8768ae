/*
 * Defines the calls every output medium implements: text cells, rules, line advances, images, QR
 * codes, barcodes and an Inicializar step that prepares the output. Subclasses signal new pages
 * through OnNewPage, which invokes the public NewPage delegate only when one is assigned.
 */
using PrintService.Dominio.Entidades.GDI;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    public abstract class MidiaImpressao
    {
        public EventoImpressao.NewPageHandler NewPage;

        public abstract void AvancarLinha();

        public abstract void ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi);

        public abstract void ImprimirLinha();

        public abstract void ImprimirGrafico(System.Drawing.Bitmap bitmap);

        public abstract void ImprimirQrcode(string conteudoQrcode, PrintService.Dominio.Entidades.TamanhoQrCode tamanhoQrCode);

        public abstract void ImprimirCodigoDeBarras(string conteudo);

        public abstract void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais);

        protected virtual void OnNewPage()
        {
            if (NewPage != null)
                NewPage();
        }
    }
}
