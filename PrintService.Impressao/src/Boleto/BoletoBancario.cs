using System;

namespace Boleto.Dominio.Entidades
{
    /// <summary>
    /// Bank slip drawn by IGeradorBoleto; the print service only passes it through.
    /// </summary>
    [Serializable]
    public class BoletoBancario
    {
    }
}
