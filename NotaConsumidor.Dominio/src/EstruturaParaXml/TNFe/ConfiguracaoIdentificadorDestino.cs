/*
 * Provides three fixed pairs of integer code (1, 2, 3) and description, built once by the static
 * constructor and read through static properties.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    internal class ConfiguracaoIdentificadorDestino
    {
        /// <summary>
        /// The runtime runs this before the first access to any static member, so readers never see
        /// the properties unset.
        /// </summary>
        static ConfiguracaoIdentificadorDestino()
        {
            OperacaoInterna = new ConfiguracaoIdentificadorDestino(1, "Operação interna");
            OperacaoInterestadual = new ConfiguracaoIdentificadorDestino(2, "Operação interestadual");
            OperacaoExterior = new ConfiguracaoIdentificadorDestino(3, "Operação com exterior");
        }

        public ConfiguracaoIdentificadorDestino(int valorInteiro, string descricao)
        {
            ValorInteiro = valorInteiro;
            Descricao = descricao;
        }

        public int ValorInteiro { get; private set; }
        public string Descricao { get; private set; }
        /// <summary>
        /// These setters are public, so any code may replace an instance, and every later reader
        /// then gets the replacement.
        /// </summary>
        public static ConfiguracaoIdentificadorDestino OperacaoInterna { get; set; }
        public static ConfiguracaoIdentificadorDestino OperacaoInterestadual { get; set; }
        public static ConfiguracaoIdentificadorDestino OperacaoExterior { get; set; }
    }
}
