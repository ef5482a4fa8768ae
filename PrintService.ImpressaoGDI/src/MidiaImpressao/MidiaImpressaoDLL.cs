/*
 * Records print calls as InformacaoImpressaoDLL entries in a DocumentoImpressaoDLL and does no
 * drawing or encoding itself. The document is created on the first Inicializar and kept
 * afterwards, so repeated calls append to it; the copy count is not used. Text becomes one entry
 * per cell plus a line advance, and rules are text made of underscores. QR codes and barcodes sit
 * between centre and uncentre entries, and Finalizar appends a paper cut. Inicializar must run
 * before any other call.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.DLL;
using PrintService.Dominio.Entidades.GDI;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    public class MidiaImpressaoDLL : MidiaImpressaoImpressora
    {
        private readonly int qtdCaracteresPorLinha;
        private DocumentoImpressaoDLL documentoImpressao;

        public MidiaImpressaoDLL(int qtdCaracteresPorLinha)
        {
            this.qtdCaracteresPorLinha = qtdCaracteresPorLinha;
        }

        public override void AvancarLinha()
        {
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.AvancarLinha());
        }

        public override void ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi)
        {
            // Each cell becomes its own entry carrying its style, and one line advance follows all
            // of them, so the cells of one call share a line.
            foreach (var celula in celulasImpressaoGdi)
            {
                var informacaoImpressao = InformacaoImpressaoDLL.EscreverTexto(celula.Texto, celula.Estilo);
                documentoImpressao.Adicionar(informacaoImpressao);
            }

            documentoImpressao.Adicionar(InformacaoImpressaoDLL.AvancarLinha());
        }

        public override void ImprimirLinha()
        {
            // A rule goes through ImprimirTexto, so it also gets the trailing line advance; a
            // width of 48 gives 48 underscores.
            var linha = new CelulaImpressaoGDI("_".PadRight(qtdCaracteresPorLinha, '_'));
            ImprimirTexto(linha);
        }

        public override void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais)
        {
            documentoImpressao = documentoImpressao ?? new DocumentoImpressaoDLL(identificacaoDocumentoSendoImpresso);
        }

        public override void Finalizar()
        {
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.CortarPapel());
        }

        public override void ImprimirQrcode(string conteudoQrcode, TamanhoQrCode tamanhoQrCode)
        {
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.Centralizar());
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.ImprimirQrcode(conteudoQrcode, tamanhoQrCode));
            // Centering is removed right after the code, so entries added afterwards are not
            // centered.
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.RemoverCentralizado());
        }

        public override void ImprimirCodigoDeBarras(string conteudo)
        {
            // Unlike the QR code, a barcode is preceded by a line advance before centering.
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.AvancarLinha());
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.Centralizar());
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.ImprimirCodigoDeBarras(conteudo));
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.RemoverCentralizado());
        }

        public override EntidadeImpressao ObterDocumentoImpressao()
        {
            return documentoImpressao;
        }

        public override void ImprimirGrafico(System.Drawing.Bitmap bitmap)
        {
            documentoImpressao.Adicionar(InformacaoImpressaoDLL.ImprimirImagem(bitmap));
        }
    }
}
