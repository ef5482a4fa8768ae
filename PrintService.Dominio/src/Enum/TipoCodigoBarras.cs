/*
 * Barcode symbologies offered; AIM_128 is 0 and therefore the default.
 */
using System;

namespace PrintService.Dominio.Enum
{
    [Serializable]
    public enum TipoCodigoBarras
    {
        AIM_128,

        AIM_ITF_25
    }
}
