/*
 * Builds positioned InformacaoImpressao elements, with at least one creator for each
 * TipoConteudoImpressao kind. Positions come as X then Y. Sized elements take altura before
 * largura, so swapping the two arguments distorts the element without any error.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Enum;

namespace PrintService.Dominio.Interfaces
{
    public interface IInformacaoImpressaoFactory
    {
        InformacaoImpressao CriarElementoTexto(string conteudo, float posicaoX, float posicaoY);

        InformacaoImpressao CriarElementoTextoQuebra(string conteudo, float posicaoX, float posicaoY, float altura, float largura);

        InformacaoImpressao CriarElementoImagem(byte[] bytes, float posicaoX, float posicaoY, float altura, float largura);

        InformacaoImpressao CriarElementoCodigoDeBarras(object conteudo, float posicaoX, float posicaoY, float altura, float largura);

        /// <summary>
        /// Same as the overload above, but the barcode symbology is given explicitly.
        /// </summary>
        InformacaoImpressao CriarElementoCodigoDeBarras(object conteudo, float posicaoX, float posicaoY, float altura, float largura, TipoCodigoBarras tipoCodigoBarras);

        InformacaoImpressao CriarElementoQrCode(object conteudo, float posicaoX, float posicaoY, float altura, float largura);

        /// <summary>
        /// Adds an error-correction level and a character encoding, which is ISO-8859-1 unless
        /// another is passed.
        /// </summary>
        InformacaoImpressao CriarElementoQrCode(object conteudo, float posicaoX, float posicaoY, float altura, float largura, NivelCorrecaoErroQrCode nivelCorrecaoErroQrCode, string encodig = "ISO-8859-1");

        InformacaoImpressao CriarElementoBoleto(object boleto);

        /// <summary>
        /// Dashed and continuous lines take only a starting point and a width, with no height.
        /// </summary>
        InformacaoImpressao CriarElementoTracejado(float posicaoX, float posicaoY, float largura);

        /// <summary>
        /// The colour comes as separate red, green and blue integers, followed by the font size.
        /// </summary>
        InformacaoImpressao CriarElementoMarcaDAgua(string conteudo, float posicaoX, float posicaoY, float altura, float largura, int valorRed, int valorGreen, int valorBlue, float tamanhoFonte);

        InformacaoImpressao CriarElementoLinhaContinua(float posicaoX, float posicaoY, float largura);
    }
}
