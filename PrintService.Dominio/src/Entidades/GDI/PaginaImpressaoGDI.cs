/*
 * Holds one GDI page's content as filled by DocumentoImpressaoGDI: text rows, horizontal-rule Y
 * positions and images, each paired with its Y coordinate. The public fields start as empty lists,
 * so callers can add to them directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrintService.Dominio.Entidades.GDI
{
    [Serializable]
    public class PaginaImpressaoGDI
    {
        public List<Tuple<CelulaImpressaoGDI[], float>> LinhasTexto;
        public List<float> PosicoesLinhasHorizontais;
        public List<Tuple<Bitmap, float>> Imagens;

        public PaginaImpressaoGDI()
        {
            LinhasTexto = new List<Tuple<CelulaImpressaoGDI[], float>>();
            PosicoesLinhasHorizontais = new List<float>();
            Imagens = new List<Tuple<Bitmap, float>>();
        }
    }
}
