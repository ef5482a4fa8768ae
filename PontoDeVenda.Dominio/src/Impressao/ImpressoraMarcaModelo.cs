/*
 * Printer brand and model choice. NaoDefinido shares NaoInformado's value 0, so the two compare
 * equal and ToString may return either name.
 */
using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.Impressao
{
    public enum ImpressoraMarcaModelo
    {
        [StringValue("Não Informado")]
        NaoInformado = 0,

        [StringValue("Outros")]
        Outros = 1,

        // Name the executor uses for NaoInformado.
        [StringValue("Não Informado")]
        NaoDefinido = NaoInformado
    }
}
