/*
 * Border sides as bit flags; for example, Esquerda | Topo equals 3.
 */
using System;

namespace PrintService.Dominio.Entidades.GDI
{
    [Flags]
    public enum BordaFlags
    {
        Esquerda = 1,

        Topo = 2,

        Direita = 4,

        Inferior = 8
    }
}
