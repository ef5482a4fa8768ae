/*
 * Root settings object of the print service, loaded from and saved to the configuration file. It
 * carries the chosen communication mode and printer details, alongside proxy, queue and
 * native-library sub-settings. ObterTipoImpressora turns the mode into a TipoImpressora.
 * ObterConfiguracaoImpressora combines that type with the stored library path and manufacturer.
 */
using System;
using Belririx.Core._4._0.Extensions;
using PrintService.Dominio.Entidades.DLL;

namespace PrintService.Dominio.Configuracao
{
    public class ConfiguracoesPrintService
    {
        public ModosDeComunicacaoImpressora ModoDeComunicacaoComImpressora { get; set; }

        /// <summary>
        /// Each handled mode maps to exactly one printer type. TransmissaoParaFilaDeImpressao, or
        /// any undefined numeric value, reaches the default branch and throws.
        /// </summary>
        public TipoImpressora ObterTipoImpressora()
        {
            switch (ModoDeComunicacaoComImpressora)
            {
                case ModosDeComunicacaoImpressora.ImpressoraTermicaSerial: return TipoImpressora.Serial;

                case ModosDeComunicacaoImpressora.ImpressoraTermicaWindows: return TipoImpressora.WindowsLayoutTermico;

                // These two modes fall through to the same A4 layout type.
                case ModosDeComunicacaoImpressora.FoxitReader:
                case ModosDeComunicacaoImpressora.SumatraPDF: return TipoImpressora.WindowsLayoutA4;

                case ModosDeComunicacaoImpressora.ImpressoraTermicaDLL: return TipoImpressora.DLL;

                case ModosDeComunicacaoImpressora.TransmissaoParaImpressoraDeRede: return TipoImpressora.Rede;

                default: throw new Exception(string.Format("Modo de comunicação com a impressora não tratado: {0}", ModoDeComunicacaoComImpressora));
            }
        }

        public string NomeImpressora { get; set; }

        public string Bandeja { get; set; }

        public int Porta { get; set; }

        public string Pasta { get; set; }
        
        public int Delay { get; set; }

        public ConfiguracaoProxy ConfiguracaoProxy { get; set; }

        public ConfiguracaoRabbitMQ ConfiguracaoRabbitMq { get; set; }

        public string NomeImpressoraComBandeja
        {
            get
            {
                // Example: NomeImpressora "Printer1" with Bandeja "Tray2" gives "Printer1@Tray2".
                // When the tray has no value, only the name is returned.
                if (Bandeja.HasValue())
                {
                    return NomeImpressora + "@" + Bandeja;
                }

                return NomeImpressora;
            }
        }

        public ConfiguracaoIntegracao ConfiguracaoIntegracao { get; set; }

        /// <summary>
        /// Sub-settings are created here so a new instance starts with no null sub-objects.
        /// Integration starts with an empty path and manufacturer Nenhum.
        /// </summary>
        public ConfiguracoesPrintService()
        {
            ConfiguracaoProxy = new ConfiguracaoProxy();
            ConfiguracaoRabbitMq = new ConfiguracaoRabbitMQ();
            ConfiguracaoIntegracao = new ConfiguracaoIntegracao(String.Empty, TipoFabricante.Nenhum);
        }

        public bool EstaConfiguradoRabbitMQ()
        {
            return ConfiguracaoRabbitMq.EstaConfigurado();
        }

        public ConfiguracaoIntegracao ObterConfiguracaoImpressora()
        {
            // Delay is not carried over, so the result's Delay is 0. A null ConfiguracaoIntegracao
            // yields a null path and manufacturer rather than an exception, but
            // ObterTipoImpressora can still throw.
            return new ConfiguracaoIntegracao(ConfiguracaoIntegracao?.CaminhoDLL, ConfiguracaoIntegracao?.TipoFabricante, ObterTipoImpressora());
        }
    }
}
