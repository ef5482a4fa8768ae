/*
 * Builds InformacaoImpressao elements for each content kind, tagging each with a
 * TipoConteudoImpressao and filling only the settings that kind uses. Content and position go to
 * the constructor. Height, width, barcode type, QR error level, encoding, font and color are then
 * applied through setters. The shorter overloads delegate to the fuller ones with fixed defaults.
 */
using PrintService.Dominio.Enum;
using PrintService.Dominio.Interfaces;
using System;

namespace PrintService.Dominio.Entidades
{
    public class InformacaoImpressaoFactory : IInformacaoImpressaoFactory
    {
        public InformacaoImpressao CriarElementoTexto(string conteudo, float posicaoX, float posicaoY)
        {
            var informacao = new InformacaoImpressao(conteudo, posicaoX, posicaoY, TipoConteudoImpressao.Texto);
            return informacao;
        }

        public InformacaoImpressao CriarElementoTextoQuebra(string conteudo, float posicaoX, float posicaoY, float altura, float largura)
        {
            var informacao = new InformacaoImpressao(conteudo, posicaoX, posicaoY, TipoConteudoImpressao.TextoQuebra);
            informacao.SetarAltura(altura);
            informacao.SetarLargura(largura);

            return informacao;
        }

        public InformacaoImpressao CriarElementoImagem(byte[] bytes, float posicaoX, float posicaoY, float altura, float largura)
        {
            // Image bytes are stored as Base64 text in the element's content; a null array makes
            // Convert.ToBase64String throw ArgumentNullException.
            var informacao = new InformacaoImpressao(Convert.ToBase64String(bytes), posicaoX, posicaoY, TipoConteudoImpressao.Imagem);
            informacao.SetarAltura(altura);
            informacao.SetarLargura(largura);

            return informacao;
        }

        public InformacaoImpressao CriarElementoCodigoDeBarras(object conteudo, float posicaoX, float posicaoY, float altura, float largura)
        {
            // When the caller gives no symbology, the barcode defaults to AIM_128.
            return CriarElementoCodigoDeBarras(conteudo, posicaoX, posicaoY, altura, largura, TipoCodigoBarras.AIM_128);
        }

        public InformacaoImpressao CriarElementoQrCode(object conteudo, float posicaoX, float posicaoY, float altura, float largura)
        {
            // Defaults to Medium error correction and ISO-8859-1 encoding.
            return CriarElementoQrCode(conteudo, posicaoX, posicaoY, altura, largura, NivelCorrecaoErroQrCode.Medium, "ISO-8859-1");
        }

        /// <summary>
        /// The encoding parameter also defaults to ISO-8859-1, so passing only the error level
        /// gives the same encoding as the short overload.
        /// </summary>
        public InformacaoImpressao CriarElementoQrCode(
            object conteudo,
            float posicaoX,
            float posicaoY,
            float altura,
            float largura,
            NivelCorrecaoErroQrCode nivelCorrecaoErroQrCode,
            string encodig = "ISO-8859-1")
        {
            var informacao = new InformacaoImpressao(conteudo, posicaoX, posicaoY, TipoConteudoImpressao.QrCode);
            informacao.SetarAltura(altura);
            informacao.SetarLargura(largura);
            informacao.SetarNivelCorrecaoErroQrCode(nivelCorrecaoErroQrCode);
            informacao.SetarEncoding(encodig);

            return informacao;
        }

        public InformacaoImpressao CriarElementoCodigoDeBarras(object conteudo, float posicaoX, float posicaoY, float altura, float largura, TipoCodigoBarras tipoCodigoBarras)
        {
            var informacao = new InformacaoImpressao(conteudo, posicaoX, posicaoY, TipoConteudoImpressao.CodigoDeBarras);
            informacao.SetarAltura(altura);
            informacao.SetarLargura(largura);
            informacao.SetarTipoCodigoBarras(tipoCodigoBarras);

            return informacao;
        }

        public InformacaoImpressao CriarElementoBoleto(object boleto)
        {
            // A boleto always gets fixed coordinates (20, 720) and a fixed 805 by 585 box; the
            // caller supplies only the content object.
            var informacao = new InformacaoImpressao(boleto, 20, 720, TipoConteudoImpressao.Boleto);
            informacao.SetarAltura(805);
            informacao.SetarLargura(585);

            return informacao;
        }

        public InformacaoImpressao CriarElementoTracejado(float posicaoX, float posicaoY, float largura)
        {
            // Dashed and continuous lines carry null content, a start position and a width only;
            // height is never set for them.
            var informacao = new InformacaoImpressao(null, posicaoX, posicaoY, TipoConteudoImpressao.Tracejado);
            informacao.SetarLargura(largura);

            return informacao;
        }

        public InformacaoImpressao CriarElementoMarcaDAgua(string conteudo, float posicaoX, float posicaoY, float altura, float largura, int valorRed, int valorGreen, int valorBlue, float tamanhoFonte)
        {
            // Watermark text always uses bold Helvetica at the given size, colored from the three
            // channel values, which this method passes on without range checks.
            var informacao = new InformacaoImpressao(conteudo, posicaoX, posicaoY, TipoConteudoImpressao.MarcaDagua);

            informacao.SetarLargura(largura);
            informacao.SetarAltura(altura);
            informacao.SetarTipoFonte(TipoFontePdf.HelveticaBold);
            informacao.SetarTamanhoFonte(tamanhoFonte);
            informacao.SetarRGB(valorRed, valorGreen, valorBlue);
            
            return informacao;
        }

        public InformacaoImpressao CriarElementoLinhaContinua(float posicaoX, float posicaoY, float largura)
        {
            // Same shape as the dashed element, differing only in its LinhaContinua tag.
            var informacao = new InformacaoImpressao(null, posicaoX, posicaoY, TipoConteudoImpressao.LinhaContinua);
            informacao.SetarLargura(largura);
            return informacao;
        }

        
    }
}
