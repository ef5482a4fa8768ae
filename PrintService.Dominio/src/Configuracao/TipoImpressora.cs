/*
 * Printer types with explicit numeric values and display labels. The value 5 is unused, and
 * NaoImprimir, at 0, is what an unset field holds.
 */
using Belririx.Core.Atributos;

namespace PrintService.Dominio.Configuracao
{
    public enum TipoImpressora
    {
        NaoImprimir = 0,
        /// <summary>
        /// ObterTipoImpressora produces only Serial, WindowsLayoutTermico, WindowsLayoutA4, DLL and
        /// Rede from this enum.
        /// </summary>
        [StringValue("Impressora Porta Serial")] Serial = 1,
        [StringValue("Impressora Windows (Layout Térmico)")] WindowsLayoutTermico = 2,
        [StringValue("Impressora Windows (Layout A4)")] WindowsLayoutA4 = 3,
        [StringValue("Print Service (Layout A4)")] PrintServiceLayoutA4 = 4,
        [StringValue("Impressora Porta Serial (.NET Framework)")] SerialNetFramework = 6,
        [StringValue("Print Service (Impressão Térmica)")] PrintServiceImpressaoTermica = 7,
        [StringValue("Impressão Nativa do Fabricante")] DLL = 8,
		[StringValue("Impressão Térmica via Rede")] Rede = 9,

        // Names the receipt (ImpressaoCupomFiscal) uses only to choose the header logo; no device prints them.
        PDFA4 = 10,
        LORVITEC_I8 = 11,
        LORVITEC_I9 = 12
    }
}
