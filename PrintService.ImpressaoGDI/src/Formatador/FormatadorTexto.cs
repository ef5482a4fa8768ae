/*
 * Turns text calls into cells sent to a print medium, padding text to a fixed number of characters
 * per line. Text goes out in one of two ways: immediately, where each call is split on the markers
 * and on the width and each piece is padded on its own, or retained, where ReterLinha opens a
 * buffer that collects aligned cells until LiberarLinha pads them as groups and sends the whole
 * row in one call. The alignment chosen by TextoCentralizado, TextoEsquerda and TextoDireita is
 * reused by TextoNegrito while retaining. Barcodes, QR codes, images, rules and line feeds go
 * straight to the medium, so they come out ahead of cells still held in a retained row.
 */
using Belririx.Core._4._0.Extensions;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.MidiaImpressao;
using static PrintService.ImpressaoGDI.MidiaImpressao.EventoImpressao;

namespace PrintService.ImpressaoGDI.Formatador
{
    internal abstract class FormatadorTexto : IFormatadorTexto
    {
        /// <summary>
        /// Line-break markers recognised inside text in either case; they are the two characters
        /// backslash and l, not a newline.
        /// </summary>
        private const string BARRA_L_MINUSCULO = "\\l";

        private const string BARRA_L_MAIUSCULO = "\\L";
        private readonly MidiaImpressao.MidiaImpressao impressora;
        /// <summary>
        /// True between ReterLinha and LiberarLinha; while set, linhaComCelulas is non-null and
        /// text is collected there instead of being sent.
        /// </summary>
        private bool modoDeRetencaoAtivo;
        private readonly int qtdeCaracteresPorLinha;
        private LinhaComCelulas linhaComCelulas;

        /// <summary>
        /// Last alignment chosen by a Texto call; TextoNegrito reuses it while retaining, and
        /// LiberarLinha resets it to Esquerda.
        /// </summary>
        private AlinhamentoConteudoImpressao alinhamentoConteudoImpressaoAtual;

        /// <summary>
        /// Starts a new buffer on every call, so calling it twice without LiberarLinha drops the
        /// cells already held.
        /// </summary>
        public IFormatadorTexto ReterLinha()
        {
            modoDeRetencaoAtivo = true;
            linhaComCelulas = new LinhaComCelulas();
            return this;
        }

        /// <summary>
        /// Does nothing outside retain mode. Padding is applied first, then all held cells go to
        /// the medium in a single ImprimirTexto call so they form one row.
        /// </summary>
        public void LiberarLinha()
        {
            if (modoDeRetencaoAtivo)
            {
                CalcularTamanhoDasCelulas(linhaComCelulas.CelulasNaLinha);
                ImprimirTexto(linhaComCelulas.CelulasNaLinha.Select(celula => celula.Item2).ToArray());
                linhaComCelulas = null;
                modoDeRetencaoAtivo = false;
                alinhamentoConteudoImpressaoAtual = AlinhamentoConteudoImpressao.Esquerda;
            }
        }

        public void Inicializar(string identificacaoDocumentoSendoImpresso, int copiasAdiconais)
        {
            // The delegate value is copied when assigned here, so OnNewPage must be set before
            // this call; a later change to OnNewPage does not reach the medium.
            impressora.NewPage = OnNewPage;
            impressora.Inicializar(identificacaoDocumentoSendoImpresso, copiasAdiconais);
        }



        public NewPageHandler OnNewPage { get; set; }


        public FormatadorTexto(MidiaImpressao.MidiaImpressao impressora, int qtdeCaracteresPorLinha)
        {
            this.impressora = impressora;
            this.qtdeCaracteresPorLinha = qtdeCaracteresPorLinha;
        }

        public IFormatadorTexto TextoCentralizado(string texto)
        {
            alinhamentoConteudoImpressaoAtual = AlinhamentoConteudoImpressao.Centro;
            Imprimir(texto, alinhamentoConteudoImpressaoAtual);
            return this;
        }

        public IFormatadorTexto TextoEsquerda(string texto)
        {
            alinhamentoConteudoImpressaoAtual = AlinhamentoConteudoImpressao.Esquerda;
            Imprimir(texto, alinhamentoConteudoImpressaoAtual);
            return this;
        }

        public IFormatadorTexto TextoDireita(string texto)
        {
            alinhamentoConteudoImpressaoAtual = AlinhamentoConteudoImpressao.Direita;
            Imprimir(texto, alinhamentoConteudoImpressaoAtual);
            return this;
        }

        public IFormatadorTexto TextoNegrito(string texto)
        {
            // While retaining, bold text joins the held row with the current alignment; otherwise
            // it is sent at once as one cell, without padding, width splitting or marker handling.
            if (modoDeRetencaoAtivo)
            {
                Imprimir(texto, alinhamentoConteudoImpressaoAtual, EstiloFlags.Negrito);
            }
            else
            {
                ImprimirTexto(new CelulaImpressaoGDI(texto, EstiloFlags.Negrito));
            }
            return this;
        }

        public IFormatadorTexto LinhaHorizontal()
        {
            impressora.ImprimirLinha();
            return this;
        }

        public IFormatadorTexto AvancarLinha()
        {
            impressora.AvancarLinha();
            return this;
        }

        public IFormatadorTexto ImprimirTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi)
        {
            impressora.ImprimirTexto(celulasImpressaoGdi);
            return this;
        }

        private void Imprimir(string texto, AlinhamentoConteudoImpressao alinhamentoConteudoImpressao, EstiloFlags? estiloFlags = null)
        {

            if (texto.HasValue())
            {
                if (modoDeRetencaoAtivo)
                {
                    // Only the first marker is split on here (count 2); the text after it goes to
                    // the recursive call below, which splits on its own first marker.
                    var retemLinha = texto.Contains(BARRA_L_MINUSCULO) || texto.Contains(BARRA_L_MAIUSCULO);
                    string[] textoSeparadoPorBarraL = texto.Split(new string[] { BARRA_L_MINUSCULO, BARRA_L_MAIUSCULO }, 2,
                                                                StringSplitOptions.RemoveEmptyEntries);

                    // When the text is only a marker, RemoveEmptyEntries leaves no entries, so
                    // an empty string is used.
                    string textoAnterior = textoSeparadoPorBarraL.FirstOrDefault() ?? string.Empty;

                    var index = 0;
                    do
                    {
                        // Cuts the text into width-sized pieces: with width 10 and 25 characters
                        // the loop runs at offsets 0, 10 and 20. Being a do-while, it runs once
                        // even for empty text, so one cell is still added.
                        var quebraDeLinha = textoAnterior.SafeSubstring(index, qtdeCaracteresPorLinha);

                        index += qtdeCaracteresPorLinha;

                        var celulaImpressaoGdi = new CelulaImpressaoGDI(quebraDeLinha, estiloFlags);

                        // A piece that would overflow the held row flushes the row and starts a
                        // new one; the test is strictly greater, so a piece exactly filling the
                        // rest still fits. Example: width 20, held size 12, piece 10 gives 22, so
                        // the row is flushed first.
                        if (linhaComCelulas.CelulasNaLinha.Sum(t => t.Item2.TamanhoTexto) + celulaImpressaoGdi.TamanhoTexto > qtdeCaracteresPorLinha)
                        {
                            LiberarLinha();
                            ReterLinha();
                        }
                        ImpressaoRetida(celulaImpressaoGdi, alinhamentoConteudoImpressao);
                    }
                    while (index < textoAnterior.Length);

                    // A marker forces the held row out even when it is not full; the remaining
                    // text then starts a new row with the same alignment and style.
                    if (retemLinha)
                    {
                        LiberarLinha();
                        ReterLinha();
                        string outrosTextos = string.Join(string.Empty, textoSeparadoPorBarraL.Skip(1));
                        Imprimir(outrosTextos, alinhamentoConteudoImpressao, estiloFlags);
                    }
                }
                else
                {
                    ImprimirTexto(texto, alinhamentoConteudoImpressao, estiloFlags);
                }
            }
        }

        /// <summary>
        /// Used outside retain mode. The split keeps empty entries, so two adjacent markers give a
        /// blank padded line, and every width-sized piece of every part is sent as its own cell.
        /// </summary>
        private void ImprimirTexto(string texto, AlinhamentoConteudoImpressao alinhamentoConteudoImpressao, EstiloFlags? estiloFlags)
        {
            // Separa o texto por \l quando este existir ou quando terminar de tratar o texto separadamente.
            foreach (var textoInterno in texto.Split(new[] { BARRA_L_MINUSCULO, BARRA_L_MAIUSCULO }, StringSplitOptions.None))
            {
                var index = 0;
                do
                {
                    var quebraDeLinha = textoInterno.SafeSubstring(index, qtdeCaracteresPorLinha);
                    var textoFormatado = string.Empty;

                    // An alignment outside these three cases leaves the text empty, so an empty
                    // cell is sent for that piece.
                    switch (alinhamentoConteudoImpressao)
                    {
                        case AlinhamentoConteudoImpressao.Direita:
                            textoFormatado = quebraDeLinha.PadLeft(qtdeCaracteresPorLinha, ' ');
                            break;
                        case AlinhamentoConteudoImpressao.Esquerda:
                            textoFormatado = quebraDeLinha.PadRight(qtdeCaracteresPorLinha, ' ');
                            break;
                        case AlinhamentoConteudoImpressao.Centro:
                            // Centering pads only on the left, by half the free space rounded
                            // down: width 10 and "abcd" gives 3 spaces and a 7-character cell with
                            // no right padding.
                            var espacoParaDireita = (qtdeCaracteresPorLinha - quebraDeLinha.Length) / 2;
                            textoFormatado = quebraDeLinha.PadLeft(quebraDeLinha.Length + espacoParaDireita, ' ');
                            break;
                    }
                    
                    var celulaImpressaoGdi = new CelulaImpressaoGDI(textoFormatado, estiloFlags);

                    ImprimirTexto(celulaImpressaoGdi);

                    index += qtdeCaracteresPorLinha;
                }
                while (index < textoInterno.Length);
            }
        }

        /// <summary>
        /// Appends the cell to the held row in call order, tagged with its alignment; an alignment
        /// outside the three cases is dropped.
        /// </summary>
        private void ImpressaoRetida(CelulaImpressaoGDI celulaImpressaoGdi,
                                     AlinhamentoConteudoImpressao alinhamentoConteudoImpressao)
        {
            switch (alinhamentoConteudoImpressao)
            {
                case AlinhamentoConteudoImpressao.Esquerda:
                    linhaComCelulas.ImprimirAEsquerda(celulaImpressaoGdi);
                    break;
                case AlinhamentoConteudoImpressao.Direita:
                    linhaComCelulas.ImprimirADireita(celulaImpressaoGdi);
                    break;
                case AlinhamentoConteudoImpressao.Centro:
                    linhaComCelulas.ImprimirNoCentro(celulaImpressaoGdi);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Walks the held row in runs of consecutive cells that share an alignment. When a run ends
        /// (the next cell's alignment differs, or the index is the last), it pads the run's first
        /// cell using every cell from the start of the row through that index, then the next cell
        /// starts the new run.
        /// </summary>
        private void CalcularTamanhoDasCelulas(List<Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>> celulasNaLinha)
        {
            if (celulasNaLinha.Count > 0)
            {
                var primeiraCelulaFormatacaoCorrente = celulasNaLinha[0];
                for (var i = 0; i < celulasNaLinha.Count; i++)
                {
                    // At the last index the cell is compared with itself, so only the index test
                    // can close the final run.
                    var celula = (i < celulasNaLinha.Count - 1 ? celulasNaLinha[i + 1] : celulasNaLinha[i]);
                    // muda de formatacao ou eh ultimo registro, avalia o conteudo da celula anterior
                    if (AlterouAlinhamentoOuUltimaCelula(celulasNaLinha, primeiraCelulaFormatacaoCorrente, celula, i))
                    {
                        PreencherCelulasDeAcordoComAlinhamento(celulasNaLinha.Take(i + 1), primeiraCelulaFormatacaoCorrente);

                        primeiraCelulaFormatacaoCorrente = celula;
                    }
                }
            }
        }

        private static bool AlterouAlinhamentoOuUltimaCelula(List<Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>> celulasNaLinha,
            Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI> primeiraCelulaFormatacaoCorrente,
            Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI> proximaCelula, int index)
        {
            return primeiraCelulaFormatacaoCorrente.Item1 != proximaCelula.Item1 || index == celulasNaLinha.Count - 1;
        }

        /// <summary>
        /// Only the first cell of a run is padded, and only for Centro and Direita; Esquerda runs
        /// are left unchanged.
        /// </summary>
        private void PreencherCelulasDeAcordoComAlinhamento(IEnumerable<Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>> celulasNaLinha,
                                                            Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI> celulaComAlinhamentoCorrente)
        {
            var alinhamentoCorrente = celulaComAlinhamentoCorrente.Item1;
            switch (alinhamentoCorrente)
            {
                case AlinhamentoConteudoImpressao.Centro:
                    // Centro example: width 20, a left cell of size 3 then a centered cell of size
                    // 4: half the free space is (20 - 4) / 2 = 8, the target is 4 + 8 - 3 = 9, so
                    // the centered text gets 5 leading spaces and starts at column 8. Math.Max
                    // keeps the target at zero or above, and PadLeft never shortens text.
                    var totalCaracteresPreenchidos = celulasNaLinha.Where(z => z.Item1 == AlinhamentoConteudoImpressao.Centro).Sum(cel => cel.Item2.TamanhoTexto);
                    var totalCaracteresAtuais = celulasNaLinha.Where(z => z.Item1 != AlinhamentoConteudoImpressao.Centro).Sum(cel => cel.Item2.TamanhoTexto);
                    var espacoParaDireita = (qtdeCaracteresPorLinha - totalCaracteresPreenchidos) / 2;

                    celulaComAlinhamentoCorrente.Item2.Texto =
                        celulaComAlinhamentoCorrente.Item2.Texto.PadLeft(Math.Max(0, celulaComAlinhamentoCorrente.Item2.TamanhoTexto + espacoParaDireita - totalCaracteresAtuais),
                            ' ');

                    break;
                case AlinhamentoConteudoImpressao.Direita:
                    // Direita example: width 20, a left cell of size 5 then a right cell of size
                    // 5: 10 remain, so the right cell is padded to 15 and the row fills 20
                    // columns. When the row is already full or over, nothing is added.
                    var totalCaracteresPreenchidosDireita = celulasNaLinha.Sum(cel => cel.Item2.TamanhoTexto);
                    var espacoRestanteDireita = (qtdeCaracteresPorLinha - totalCaracteresPreenchidosDireita);
                    if (espacoRestanteDireita > 0)
                    {
                        celulaComAlinhamentoCorrente.Item2.Texto =
                        celulaComAlinhamentoCorrente.Item2.Texto.PadLeft(celulaComAlinhamentoCorrente.Item2.TamanhoTexto + espacoRestanteDireita, ' ');
                    }
                    break;
                default: break;
            }
        }

        public IFormatadorTexto ImprimirCodigoDeBarras(string conteudo)
        {
            impressora.ImprimirCodigoDeBarras(conteudo);
            return this;
        }

        public IFormatadorTexto ImprimirQrCode(string conteudoQrcode, TamanhoQrCode tamanhoQrCode)
        {
            impressora.ImprimirQrcode(conteudoQrcode, tamanhoQrCode);
            return this;
        }

        public IFormatadorTexto Grafico(System.Drawing.Bitmap imagem)
        {
            impressora.ImprimirGrafico(imagem);
            return this;
        }

        /// <summary>
        /// Ordered list of held cells, each paired with the alignment it was added with;
        /// CelulasNaLinha returns the live list, whose cells the padding step edits in place.
        /// </summary>
        private class LinhaComCelulas
        {
            private readonly List<Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>> celulasNaLinha =
                new List<Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>>();

            public void ImprimirAEsquerda(CelulaImpressaoGDI celulaImpressaoGdi)
            {
                celulasNaLinha.Add(new Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>(AlinhamentoConteudoImpressao.Esquerda, celulaImpressaoGdi));
            }

            public void ImprimirADireita(CelulaImpressaoGDI celulaImpressaoGdi)
            {
                celulasNaLinha.Add(new Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>(AlinhamentoConteudoImpressao.Direita,
                                                                                               celulaImpressaoGdi));
            }

            public void ImprimirNoCentro(CelulaImpressaoGDI celulaImpressaoGdi)
            {
                celulasNaLinha.Add(new Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>(AlinhamentoConteudoImpressao.Centro,
                                                                                               celulaImpressaoGdi));
            }

            public List<Tuple<AlinhamentoConteudoImpressao, CelulaImpressaoGDI>> CelulasNaLinha
            {
                get
                {
                    return celulasNaLinha;
                }
            }
        }
    }
}
