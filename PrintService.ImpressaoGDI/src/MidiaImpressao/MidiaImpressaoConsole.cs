/*
 * Writes a plain-text preview of each print call to the console instead of building a document, so
 * ObterDocumentoImpressao returns null. Every call that prints something ends with its own line
 * advance. Bold cells are wrapped in asterisks, and images, QR codes and barcodes appear as short
 * labels. Inicializar and Finalizar write start and end markers, and the copy count is not used.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;

using System;
using System.Linq;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    internal class MidiaImpressaoConsole : MidiaImpressaoImpressora
    {
        private readonly int qtdCaracteresPorLinha;

        public MidiaImpressaoConsole(int qtdCaracteresPorLinha)
        {
            this.qtdCaracteresPorLinha = qtdCaracteresPorLinha;
        }

        public override void AvancarLinha()
        {
            Console.Write(Environment.NewLine);
        }

        public override void ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi)
        {
            // Cells are joined with no separator; a cell whose style has the Negrito flag, such as
            // "Total", prints as "*Total*".
            Console.Write(string.Join("", celulasImpressaoGdi.Select(x => (x.Estilo & EstiloFlags.Negrito) == EstiloFlags.Negrito ? "*" + x.Texto + "*" : x.Texto)));
            AvancarLinha();
        }

        public override void ImprimirLinha()
        {
            // PadRight on a one-character string gives qtdCaracteresPorLinha underscores (5 gives
            // "_____"); a width of 0 or 1 still prints one, and a negative width throws.
            Console.Write("_".PadRight(qtdCaracteresPorLinha, '_'));
            AvancarLinha();
        }

        public override void Finalizar()
        {
            Console.Write(">>>>>>>>>>>FIM<<<<<<<<<<<");
        }

        public override EntidadeImpressao ObterDocumentoImpressao()
        {
            return null;
        }

        public override void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais)
        {
            Console.Write(">>>>>>>>>INICIO<<<<<<<<<<< ID: {0}", identificacaoDocumentoSendoImpresso);
            AvancarLinha();
        }

        public override void ImprimirQrcode(string conteudoQrcode, PrintService.Dominio.Entidades.TamanhoQrCode tamanhoQrCode)
        {
            Console.Write("QrCode -> {0}", conteudoQrcode);
            AvancarLinha();
        }

        public override void ImprimirCodigoDeBarras(string conteudo)
        {
            Console.Write("Codigo de barras -> {0}", conteudo);
            AvancarLinha();
        }

        public override void ImprimirGrafico(System.Drawing.Bitmap bitmap)
        {
            Console.Write("Imagem aqui");
            AvancarLinha();
        }
    }
}
