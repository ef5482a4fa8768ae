/*
 * Lays out a GDI print document as it is built. Each AdicionarTexto, AdicionarLinha or
 * AdicionarImagem call records content on the current page at the running vertical offset posicaoY
 * and then advances that offset. When the offset reaches the usable height, IniciarNovaPagina
 * appends a fresh PaginaImpressaoGDI, resets the offset and invokes the optional onNewPage
 * callback. The result is a list of pages whose entries carry precomputed Y coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace PrintService.Dominio.Entidades.GDI
{
    [Serializable]
    public class DocumentoImpressaoGDI : EntidadeImpressao
    {
        public PaperSize TamanhoPagina { get; private set; }
        public string NomeImpressora { get; protected set; }
        public List<PaginaImpressaoGDI> Paginas { get; private set; }
        public Margins Margem { get; private set; }
        public Font FonteTexto { get; private set; }
        public int CaracteresPorLinha { get; private set; }
        public int CopiasAdicionais { get; private set; }

        private readonly float alturaPagina;
        private readonly float alturaFonte;
        /// <summary>
        /// NonSerialized keeps the delegate out of serialized data; after deserialization it is
        /// null, which IniciarNovaPagina tolerates.
        /// </summary>
        [NonSerialized] private readonly Action onNewPage;
        private PaginaImpressaoGDI paginaImpressaoGdi;
        private float posicaoY;
        public const string IdentificadorRabbit = "documento_impressao_gdi";

        public DocumentoImpressaoGDI(PaperSize tamanhoPagina, Font fonteTexto, Margins margem, Action onNewPage,
            string nomeImpressora, int caracteresPorLinha, string identificacaoDocumentoSendoImpresso,
            int copiasAdicionais)
        {
            TamanhoPagina = tamanhoPagina;
            FonteTexto = fonteTexto;
            Margem = margem;

            this.onNewPage = onNewPage;
            CaracteresPorLinha = caracteresPorLinha;
            NomeImpressora = nomeImpressora;
            // Usable height is paper height minus the top and bottom margins, e.g. 1100 - (50 +
            // 50) = 1000; posicaoY is compared against it to decide page breaks.
            alturaPagina = tamanhoPagina.Height - (margem.Top + margem.Bottom);
            alturaFonte = FonteTexto.Height;
            Identificacao = identificacaoDocumentoSendoImpresso;
            CopiasAdicionais = copiasAdicionais;

            posicaoY = ObterPosicaoInicial();
            Paginas = new List<PaginaImpressaoGDI>();

            // A first empty page exists from construction, so every Adicionar method always has a
            // current page to write to.
            paginaImpressaoGdi = new PaginaImpressaoGDI();
            Paginas.Add(paginaImpressaoGdi);
        }

        public void AdicionarTexto(params CelulaImpressaoGDI[] celulasImpressaoGdi)
        {
            // The break check runs before adding, so a row starting below the limit is still
            // placed on this page even if its bottom extends past it.
            if (posicaoY >= alturaPagina)
            {
                IniciarNovaPagina();
            }

            // One call is one printed row, whatever the number of cells, and each row advances the
            // offset by exactly one font height.
            paginaImpressaoGdi.LinhasTexto.Add(new Tuple<CelulaImpressaoGDI[], float>(celulasImpressaoGdi, posicaoY));
            posicaoY = posicaoY + alturaFonte;
        }

        public void AdicionarImagem(Bitmap bitmap)
        {
            // A font height of space is added above the image before the fit check, e.g. posicaoY
            // 500, font 20 and image height 300 give 520 + 300 = 820 < 1000, so the image stays on
            // this page.
            posicaoY = posicaoY + alturaFonte;

            if ((posicaoY + bitmap.Height) >= alturaPagina)
            {
                // On a break, the image starts at the new page's initial position, and the gap
                // just added is discarded.
                IniciarNovaPagina();
            }

            paginaImpressaoGdi.Imagens.Add(new Tuple<Bitmap, float>(bitmap, posicaoY));
            posicaoY = posicaoY + bitmap.Height;
        }

        public void AdicionarLinha()
        {
            if (posicaoY >= alturaPagina)
            {
                IniciarNovaPagina();
            }

            // The rule sits at the vertical middle of a row, e.g. posicaoY 200 with font height 20
            // stores 210, and the row still consumes a full font height.
            var metadeAlturaFonte = alturaFonte / 2;
            var posicaoYCentralizado = posicaoY + metadeAlturaFonte;
            paginaImpressaoGdi.PosicoesLinhasHorizontais.Add(posicaoYCentralizado);
            posicaoY = posicaoY + alturaFonte;
        }

        private void IniciarNovaPagina()
        {
            paginaImpressaoGdi = new PaginaImpressaoGDI();
            posicaoY = ObterPosicaoInicial();
            Paginas.Add(paginaImpressaoGdi);

            // The callback runs after the new page is already current and the offset reset.
            if (onNewPage != null)
            {
                onNewPage();
            }
        }

        public void SetarNomeImpressora(string nomeImpressora)
        {
            NomeImpressora = nomeImpressora;
        }

        /// <summary>
        /// Pages start one font height below the top margin, e.g. Top 50 and font height 20 give
        /// 70.
        /// </summary>
        private float ObterPosicaoInicial()
        {
            return Margem.Top + alturaFonte;
        }

        public override string ToString()
        {
            return $"Identificação: {Identificacao}. Nome Impressora: {NomeImpressora}";
        }
    }
}
