/*
 * Maps a barcode type to a new iTextSharp barcode object that holds the given content, so callers
 * choose the symbology without touching iTextSharp types.
 */
using iTextSharp.text.pdf;
using PrintService.Dominio.Enum;

namespace PrintService.Impressao.Factory
{
    public class CodigoBarrasFactory
    {
        public Barcode Obter(TipoCodigoBarras tipoCodigoBarras, string conteudo)
        {
            switch (tipoCodigoBarras)
            {
                case TipoCodigoBarras.AIM_128:
                    return new Barcode128 { Code = conteudo };

                case TipoCodigoBarras.AIM_ITF_25:
                    return new BarcodeInter25 { Code = conteudo };

                default:
                    // Any other value, including an undefined integer cast to the enum, throws
                    // here instead of returning null.
                    throw new System.NotSupportedException("Tipo do código informado não implementado.");
            }
        }
    }
}
