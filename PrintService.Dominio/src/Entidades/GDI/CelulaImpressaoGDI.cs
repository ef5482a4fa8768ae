/*
 * Describes one text cell of a GDI print row. Borda and Estilo are fixed after construction, while
 * Texto stays writable.
 */
using System;

namespace PrintService.Dominio.Entidades.GDI
{
    [Serializable]
    public class CelulaImpressaoGDI
    {
        public string Texto { get; set; }
        public BordaFlags Borda { get; private set; }
        public EstiloFlags? Estilo { get; private set; }

        /// <summary>
        /// Yields 0 for a null Texto instead of throwing.
        /// </summary>
        public int TamanhoTexto
        {
            get { return Texto?.Length ?? 0; }
        }

        public CelulaImpressaoGDI(string texto)
        {
            Texto = texto;
        }

        public CelulaImpressaoGDI(string texto, BordaFlags borda)
        {
            Texto = texto;
            Borda = borda;
        }

        /// <summary>
        /// Estilo is nullable, so null means no style was given; constructors that take no border
        /// leave Borda at its enum default.
        /// </summary>
        public CelulaImpressaoGDI(string texto, EstiloFlags? estilo)
        {
            Texto = texto;
            Estilo = estilo;
        }

        public CelulaImpressaoGDI(string texto, BordaFlags borda, EstiloFlags estilo)
        {
            Texto = texto;
            Borda = borda;
            Estilo = estilo;
        }
    }
}
