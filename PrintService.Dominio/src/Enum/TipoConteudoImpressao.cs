/*
 * Kinds of printable element with explicit values; 9 is unused and no member is 0.
 */
namespace PrintService.Dominio.Enum
{
	public enum TipoConteudoImpressao
	{
        Texto = 1,

		TextoQuebra = 2,

        Imagem = 3,

        CodigoDeBarras = 4,

        Boleto = 5,

		Tracejado = 6,

        MarcaDagua = 7,

		LinhaContinua = 8,

        QrCode = 10
    }
}
