/*
 * QR error-correction levels, lowest to highest; Low is the default.
 */
namespace PrintService.Dominio.Enum
{
    public enum NivelCorrecaoErroQrCode
    {
        Low,

        Medium,

        Quartil,

        High
    }
}
