/*
 * Printer manufacturers for native-library printing. Nenhum is 0, and new settings start with it.
 */
using System;
using Belririx.Core.Atributos;

namespace PrintService.Dominio.Entidades.DLL
{
    [Serializable]
    public enum TipoFabricante
    {
        [StringValue("Nenhum")]
        Nenhum = 0,
        [StringValue("Bematech")]
        Bematech,
        [StringValue("Lorvitec")]
        Lorvitec,
        [StringValue("Sweda")]
        Sweda
    }
}
