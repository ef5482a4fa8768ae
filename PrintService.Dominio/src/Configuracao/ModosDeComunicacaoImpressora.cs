/*
 * Lists the ways the service can reach a printer, each with a display label in its StringValue
 * attribute. The implicit values run from 0 to 6 in declaration order.
 */
using Belririx.Core.Atributos;

namespace PrintService.Dominio.Configuracao
{
    public enum ModosDeComunicacaoImpressora
    {
        [StringValue("FoxItReader")] FoxitReader,
        [StringValue("Transmissão Direta para Impressora de Rede")] TransmissaoParaImpressoraDeRede,
        /// <summary>
        /// ObterTipoImpressora has no case for this mode and throws when it is selected.
        /// </summary>
        [StringValue("Transmissão Direta para Fila de Impressão")] TransmissaoParaFilaDeImpressao,
        [StringValue("Sumatra PDF")] SumatraPDF,
        [StringValue("Impressora Térmica (Porta Serial)")] ImpressoraTermicaSerial,
        [StringValue("Impressora Térmica (Instalada no Windows)")] ImpressoraTermicaWindows,
        [StringValue("Impressora Térmica (Nativa do Fabricante)")] ImpressoraTermicaDLL
    }
}
