/*
 * Turns optional text style flags into the 0/1 integers that the printer's text call takes for
 * bold, italic and underline, and shows them as booleans in log output. Instances never change
 * after they are built, and only Obter builds them.
 */
using System;
using PrintService.Dominio.Entidades.GDI;

namespace PrintService.ImpressaoGDI.Comunicador.Bematech
{
    public class ConfiguracaoTexto
    {
        private ConfiguracaoTexto(int negrito, int italico, int sublinhado)
        {
            Negrito = negrito;
            Sublinhado = sublinhado;
            Italico = italico;
        }

        public int Negrito { get; }
        public int Italico { get; }
        public int Sublinhado { get; }

        /// <summary>
        /// Each flag is tested on its own, so Negrito|Sublinhado gives Negrito 1, Italico 0,
        /// Sublinhado 1. Null gives all zeros, the same result as passing no flags.
        /// </summary>
        public static ConfiguracaoTexto Obter(EstiloFlags? estiloFlags)
        {
            if (estiloFlags != null)
            {
                var italico = estiloFlags.Value.HasFlag(EstiloFlags.Italico) ? 1 : 0;
                var negrito = estiloFlags.Value.HasFlag(EstiloFlags.Negrito) ? 1 : 0;
                var sublinhado = estiloFlags.Value.HasFlag(EstiloFlags.Sublinhado) ? 1 : 0;
                return new ConfiguracaoTexto(negrito, italico, sublinhado);
            }

            return new ConfiguracaoTexto(0, 0, 0);
        }

        public override string ToString()
        {
            return
                $"Negrito {Convert.ToBoolean(Negrito)} - Italico {Convert.ToBoolean(Italico)} - Sublinhado {Convert.ToBoolean(Sublinhado)}";
        }
    }
}
