/*
 * Turns print calls into raw command bytes for a thermal printer, appending everything through
 * WriteBytes to one DocumentoImpressaoTermica made on the first Inicializar. Inicializar queues
 * the setup commands, and text cells are encoded with code page 860 and bracketed by style
 * commands. Bitmaps for images, QR codes and barcodes go through BitmapESCGenerator together with
 * a header holding their width. Finalizar feeds a line and appends the cut command. Every command
 * lands in the document, so no method may run before Inicializar.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using Belririx.Core._4._0.Extensions;


using System.Text;

namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    internal class MidiaImpressaoPOS : MidiaImpressaoImpressora
    {
        private readonly int qtdCaracteresPorLinha;

        private DocumentoImpressaoTermica documentoImpressaoTermica;

        internal MidiaImpressaoPOS(int qtdCaracteresPorLinha)
        {
            this.qtdCaracteresPorLinha = qtdCaracteresPorLinha;
        }

        /// <summary>
        /// The setup commands are written in this order: mode select, buffer clear, reset, font B,
        /// code table and line spacing. Reset clears printer settings, so the font, code table and
        /// spacing must come after it. A second call (the next copy) adds to the same document.
        /// </summary>
        public override void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdicionais)
        {
            documentoImpressaoTermica = documentoImpressaoTermica ?? new DocumentoImpressaoTermica(identificacaoDocumentoSendoImpresso);

            DefinirPos();
            LimparBuffer();
            ResetImpressora();
            DefinirTamanhoFonteB();
            DefinirCodeTablePortugues();
            DefinirEntreLinhas();
            AvancarLinha();
        }

        public override void AvancarLinha()
        {
            WriteBytes(new byte[] { 10 });
        }

        public override void ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi)
        {
            foreach (var celula in celulasImpressaoGdi)
            {
                // Cells are encoded one at a time and written back to back with no separator.
                var bytes = Encoding.GetEncoding(860).GetBytes(celula.Texto);

                // A cell with no style skips the bold command but still gets the closing command
                // after its text.
                if (celula.Estilo != null)
                {
                    if ((celula.Estilo & EstiloFlags.Negrito) == EstiloFlags.Negrito)
                    {
                        WriteBytes(new byte[] { 27, 69, 49 });
                    }
                }

                WriteBytes(bytes);

                // The closing command follows every cell, bold or not, so each cell ends the same
                // way whether or not it opened with the bold command.
                WriteBytes(new byte[] { 27, 69, 48 });
            }

            // There is one line advance per call, so all cells of a call share a printed line.
            AvancarLinha();
        }

        public override void ImprimirLinha()
        {
            // A qtdCaracteresPorLinha of 48 gives 48 underscores, written as one plain cell.
            ImprimirTexto(new CelulaImpressaoGDI("_".PadRight(qtdCaracteresPorLinha, '_')));
        }

        /// <summary>
        /// Graphics are sent in font A, and font B and the line spacing are restored afterwards
        /// because text printing relies on them.
        /// </summary>
        private void EscreverBytesGrafico(System.Drawing.Bitmap bitmap)
        {
            DefinirTamanhoFonteA();

            // The width is split into low and high bytes: a width of 384 gives nL 128 (384 & 0xFF)
            // and nH 1 (384 >> 8); a width over 65535 keeps only its low 16 bits.
            byte nL = (byte)(bitmap.Width & 0xFF);
            byte nH = (byte)((bitmap.Width >> 8) & 0xFF);

            byte[] headerBytes = new byte[]
                {
                0x1B, //'ESC
                0x2A,
                0x21,
                nL,
                nH
            };

            BitmapESCGenerator generator = new BitmapESCGenerator();
            // The generator receives the header along with the bitmap, and only the bytes it
            // returns are written.
            byte[] imageBytes = generator.GetESCFromBitmap(bitmap, headerBytes);

            WriteBytes(imageBytes);
            DefinirTamanhoFonteB();
            DefinirEntreLinhas();
        }

        public override void Finalizar()
        {
            AvancarLinha();
            CortarPapel();
        }

        public override EntidadeImpressao ObterDocumentoImpressao()
        {
            return documentoImpressaoTermica;
        }

        #region Comandos Impressão

        private void CortarPapel()
        {
            byte[] cmd = new byte[] { 0x1D, 0x56, 0x42, 0x01 };

            WriteBytes(cmd);
        }

        private void DefinirTamanhoFonteB()
        {
            byte[] bytes = new byte[] { 27, 77, 1 };
            WriteBytes(bytes);
        }

        private void DefinirTamanhoFonteA()
        {
            byte[] bytes = new byte[] { 27, 77, 0 };
            WriteBytes(bytes);
        }

        private void DefinirCodeTablePortugues()
        {
            byte[] codeTablePortugues = new byte[] { 27, 116, 3 };
            WriteBytes(codeTablePortugues);
        }

        private void DefinirEntreLinhas()
        {
            byte[] entreLinhas = new byte[] { 27, 51, 51 };
            WriteBytes(entreLinhas);
        }

        private void DefinirPos()
        {
            byte[] cmdBytes = new byte[] { 0x1D, 0xF9, 0x35, 0x31 };

            WriteBytes(cmdBytes);
        }

        private void LimparBuffer()
        {
            byte[] cmd = new byte[] { 16, 20, 8, 1, 3, 20, 1, 6, 2, 8 };
            WriteBytes(cmd);
        }

        private void ResetImpressora()
        {
            byte[] cmd = new byte[] { 0x1B, 0x40 };

            WriteBytes(cmd);
        }

        /// <summary>
        /// Every command and text byte passes through here into the thermal document, so a call
        /// made before Inicializar fails here on the null document.
        /// </summary>
        private void WriteBytes(byte[] bytes)
        {
            documentoImpressaoTermica.Adicionar(bytes);
        }

        #endregion

        public override void ImprimirCodigoDeBarras(string conteudo)
        {
            var novaImagem = conteudo.ToBitmapCodigoDeBarrasParaImpressaoTermica();

            EscreverBytesGrafico(novaImagem);
        }

        public override void ImprimirQrcode(string conteudoQrcode, PrintService.Dominio.Entidades.TamanhoQrCode tamanhoQrCode)
        {
            // tamanhoQrCode is not used; the bitmap from the thermal extension is sent at its own
            // size.
            var imagemQrCode = conteudoQrcode.ToBitmapQrCodeParaImpressaoTermica();

            EscreverBytesGrafico(imagemQrCode);
        }

        public override void ImprimirGrafico(System.Drawing.Bitmap bitmap)
        {
            EscreverBytesGrafico(bitmap);
        }
    }
}
