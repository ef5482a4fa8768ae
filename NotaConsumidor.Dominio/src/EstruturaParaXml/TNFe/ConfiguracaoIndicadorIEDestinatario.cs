/*
 * Provides three fixed pairs of integer code and description, created once in the static
 * constructor and exposed through read-only static properties.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    internal class ConfiguracaoIndicadorIEDestinatario
    {
        static ConfiguracaoIndicadorIEDestinatario()
        {
            ContribuinteICMS = new ConfiguracaoIndicadorIEDestinatario(1, "Contribuinte ICMS");
            ContribuinteIsento = new ConfiguracaoIndicadorIEDestinatario(2, "Contribuinde isento");
            // The third code is 9, not 3, so callers must not assume the values run in sequence.
            NaoContribuinte = new ConfiguracaoIndicadorIEDestinatario(9, "Não contribuinte");
        }
        public static ConfiguracaoIndicadorIEDestinatario NaoContribuinte { get; private set; }
        public static ConfiguracaoIndicadorIEDestinatario ContribuinteIsento { get; private set; }
        public static ConfiguracaoIndicadorIEDestinatario ContribuinteICMS { get; private set; }

        /// <summary>
        /// The constructor is public; new instances can be built but never replace the three static
        /// ones, whose setters are private.
        /// </summary>
        public ConfiguracaoIndicadorIEDestinatario(int valorInteiro, string descricao)
        {
            ValorInteiro = valorInteiro;
            Descricao = descricao;
        }

        public int ValorInteiro { get; private set; }
        public string Descricao { get; private set; }
    }
}
