/*
 * Enumerates the PDF reader programs known to the printing module.
 */
namespace PrintService.Impressao.Impressao
{
    public enum LeitorPDF
    {
        FoxItReader,
        SumatraPDF,
    }
}
