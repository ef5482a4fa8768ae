/*
 * Text style bits combined with |; for example, Negrito | Sublinhado equals 5.
 */
using System;

namespace PrintService.Dominio.Entidades.GDI
{
    [Flags]
    public enum EstiloFlags
    {
        Negrito = 1,
        Italico = 2,
        Sublinhado = 4
    }
}
