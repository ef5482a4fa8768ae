/*
 * Pairs a grouping name with a piece of information text. The name can be translated once, at
 * construction, by an optional function.
 */
using static Belririx.Core.Dominio.Funcoes;

namespace Belririx.Http.UI.Visoes
{
    public class InfoPorAgrupador
    {
        public InfoPorAgrupador(string agrupador, string info): this(agrupador, info, null)
        {
        }

        /// <summary>
        /// Visualizador matches Agrupador against names already passed through its own function, so
        /// both should be translated the same way.
        /// </summary>
        public InfoPorAgrupador(string agrupador, string info, Funcao<string, string> resolverDescricaoAgrupador)
        {
            if (resolverDescricaoAgrupador != null)
            {
                Agrupador = resolverDescricaoAgrupador(agrupador);
            }
            else {
                Agrupador = agrupador;
            }

            Info = info;
        }

        public string Agrupador { get; set; }

        public string Info { get; set; }
    }
}
