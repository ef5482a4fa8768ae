/*
 * Holds the settings for printing through a manufacturer's native library: the library path, the
 * manufacturer, a printer type and a delay. TipoImpressora is excluded from XML, so
 * ConfiguracoesPrintService.ObterConfiguracaoImpressora recomputes it from the communication mode
 * instead of reading it back.
 */
using System.Xml.Serialization;
using PrintService.Dominio.Entidades.DLL;

namespace PrintService.Dominio.Configuracao
{
    public class ConfiguracaoIntegracao
    {
        public string CaminhoDLL { get; set; }

        public TipoFabricante? TipoFabricante { get; set; }

        /// <summary>
        /// XmlSerializer skips this property, so only path, manufacturer and delay are persisted.
        /// </summary>
        [XmlIgnore]
        public TipoImpressora? TipoImpressora { get; set; }

        public int Delay { get; set; }

        public ConfiguracaoIntegracao()
        {
        }

        public ConfiguracaoIntegracao(string caminhoDll, TipoFabricante? tipoFabricante, TipoImpressora? tipoImpressora = null, int delay = 0)
        {
            CaminhoDLL = caminhoDll;
            TipoFabricante = tipoFabricante;
            TipoImpressora = tipoImpressora;
            Delay = delay;
        }

        /// <summary>
        /// Sets only type and delay, leaving CaminhoDLL and TipoFabricante null.
        /// </summary>
        public ConfiguracaoIntegracao(TipoImpressora tipoImpressora, int delay = 0)
        {
            TipoImpressora = tipoImpressora;
            Delay = delay;
        }
    }
}
