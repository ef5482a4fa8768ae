/*
 * Holds the five pattern strings that Visualizador compiles. A null pattern makes the Regex
 * constructor throw.
 */
namespace Belririx.Http.UI.Visoes
{
    public class RegexPatternsAgrupador
    {
        public string PatternPrimeiraOccorencia { get; set; }

        public string PatternUltimaOcorrencia { get; set; }

        public string PatternTotalOcorrencias { get; set; }

        public string PatternAgrupador { get; set; }

        public string PatternDetalhe { get; set; }
    }
}
