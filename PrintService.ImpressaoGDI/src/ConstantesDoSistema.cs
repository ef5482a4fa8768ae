/*
 * Holds one 6-point Courier New font shared by the A4 and PDF layouts.
 */
using System.Drawing;

namespace PrintService.ImpressaoGDI
{
    public class ConstantesDoSistema
    {
        public static Font FontPaginaA4 = new Font("Courier New", 6);
    }
}
