/*
 * Holds shared CultureInfo objects: a default culture and a pt-BR culture, both built from
 * "pt-br", and a specific en-US culture.
 */
using System.Globalization;

namespace Belririx.Core.Constante
{
    public class Constantes
    {
        public Constantes()
        {
        }

        public static CultureInfo DefaultCulture = new CultureInfo("pt-br");

        public static CultureInfo CulturePtBR = new CultureInfo("pt-br");

        public static CultureInfo CultureEnUS = CultureInfo.CreateSpecificCulture("en-US");
    }
}
