/*
 * Maps an environment, emission type and state to the configured Sefaz service URLs. On first
 * access to Instancia, the constructor deserializes XmlWebServices.xml from the application base
 * directory into WebServicesNFe. PopularDicionario then indexes each EnderecoWebService under one
 * ChaveWs per listed state, covering the regular, SVCAN and SVCRS lists. The public ObterUrl
 * methods delegate to ObterUrlWebService, which picks one property of the matched entry by service
 * type and throws when nothing usable is configured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using NotaConsumidor.Dominio.Ambiente;
using Belririx.Core.Dominio.Servicos.Xml;
using NotaConsumidor.Dominio.Endereco;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    public class BuscadorUrlWs
    {
        /// <summary>
        /// Dictionary key combining environment, emission type and state; two keys are equal only
        /// when all three match, so the same state can have separate entries per environment and
        /// emission type.
        /// </summary>
        private class ChaveWs
        {
            public ChaveWs(TipoAmbiente tipoAmbiente, TipoEmissaoWebService tipoEmissaoWs, Estado ufWebServices)
            {
                TipoAmbiente = tipoAmbiente;
                TipoEmissaoWs = tipoEmissaoWs;
                UfWebServices = ufWebServices;
            }

            private bool Equals(ChaveWs other)
            {
                return TipoAmbiente == other.TipoAmbiente && UfWebServices == other.UfWebServices && TipoEmissaoWs == other.TipoEmissaoWs;
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Mixes the three enum values as integers; for values 1, 2 and 3 this gives
                    // (1*397)^2 = 399, then (399*397)^3 = 158400. unchecked lets the
                    // multiplications wrap instead of throwing under overflow checking.
                    int hashCode = (int)TipoAmbiente;
                    hashCode = (hashCode * 397) ^ (int)UfWebServices;
                    hashCode = (hashCode * 397) ^ (int)TipoEmissaoWs;
                    return hashCode;
                }
            }

            public override bool Equals(Object obj)
            {
                if (ReferenceEquals(null, obj))
                {
                    return false;
                }
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                // Exact type comparison, so an instance of another type never equals a key even if
                // its fields match.
                if (obj.GetType() != GetType())
                {
                    return false;
                }
                return Equals((ChaveWs)obj);
            }

            private TipoAmbiente TipoAmbiente { get; set; }

            private Estado UfWebServices { get; set; }

            private TipoEmissaoWebService TipoEmissaoWs { get; set; }
        }

        public class WebServicesNFe
        {
            public List<EnderecoWebService> EnderecosRegulares { get; set; }

            public List<EnderecoWebService> EnderecoSVCAN { get; set; }

            public List<EnderecoWebService> EnderecoSVCRS { get; set; }
        }

        public class EnderecoWebService
        {
            /// <summary>
            /// Maps each repeated Uf element to one list entry, so a single address block can serve
            /// several states.
            /// </summary>
            [XmlElement("Uf")]
            public List<Estado> UfsIbge { get; set; }

            public TipoAmbiente TipoAmbiente { get; set; }

            public string WsNFCeAutorizacao { get; set; }

            public string WsNFCeRetAutorizacao { get; set; }

            public string WSNFCeRecepcaoEvento { get; set; }

            public string WsNFCeInutilizacao { get; set; }

            public string WsNFCeConsulta { get; set; }

            /// <summary>
            /// Neither obsolete property is read by ObterUrlWebService; NFCeConsultaConsumidor
            /// resolves to NFCeConsultaChave.
            /// </summary>
            [Obsolete]
            public string NFCeConsultaImpressao { get; set; }

            public string NFCeQRCode { get; set; }

            [Obsolete]
            public string UrlNFCeConsultaConsumidor { get; set; }

            public string NFCeConsultaChave { get; set; }
        }

        /// <summary>
        /// Filled by the constructor that Instancia triggers, so it is set before any lookup runs.
        /// </summary>
        private static Dictionary<ChaveWs, EnderecoWebService> dicionario;

		#region Singleton
		/// <summary>
		/// Lazy in its default thread-safe mode runs the constructor at most once, even under
		/// concurrent first access; an exception there is cached and rethrown on later accesses.
		/// </summary>
		private static readonly Lazy<BuscadorUrlWs> instanciaLazy = new Lazy<BuscadorUrlWs>(() => new BuscadorUrlWs());

		private BuscadorUrlWs()
        {
			var caminhoXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XmlWebServices.xml");
            PopularDicionario(new Deserializador().DeserializarXml<WebServicesNFe>(caminhoXml, null));
        }

        public static BuscadorUrlWs Instancia { get { return instanciaLazy.Value; } }
        #endregion

        /// <summary>
        /// Every public lookup fixes the emission type to Regular; SVCAN and SVCRS entries are
        /// reachable only through ObterUrlWebService.
        /// </summary>
        public string ObterUrlQRCode(TipoAmbiente tipoAmbiente, Estado estado)
        {
            return ObterUrlWebService(tipoAmbiente, TipoEmissaoWebService.Regular, TipoWebService.NFCeQRCode, estado);
        }

        public string ObterUrlConsultaConsumidor(TipoAmbiente tipoAmbiente, Estado estado)
        {
            return ObterUrlWebService(tipoAmbiente, TipoEmissaoWebService.Regular, TipoWebService.NFCeConsultaConsumidor, estado);
        }

        public string ObterUrlEventoFiscal(TipoAmbiente tipoAmbiente, Estado estado)
        {
            return ObterUrlWebService(tipoAmbiente, TipoEmissaoWebService.Regular, TipoWebService.NFCeRecepcaoEvento, estado);
        }

        public string ObterUrlInutilizacao(TipoAmbiente tipoAmbiente, Estado estado)
        {
            return ObterUrlWebService(tipoAmbiente, TipoEmissaoWebService.Regular, TipoWebService.NFCeInutilizacao, estado);
        }

        public string ObterUrlEnvioNFCe(TipoAmbiente tipoAmbiente, Estado estado)
        {
            return ObterUrlWebService(tipoAmbiente, TipoEmissaoWebService.Regular, TipoWebService.NFCeAutorizacaoComZip, estado);
        }

        public string ObterUrlConsultaNota(TipoAmbiente tipoAmbiente, Estado estado)
        {
            return ObterUrlWebService(tipoAmbiente, TipoEmissaoWebService.Regular, TipoWebService.NFCeConsulta, estado);
        }

        internal string ObterUrlWebService(TipoAmbiente tipoAmbiente, TipoEmissaoWebService tipoEmissaoWs, TipoWebService tipoWebService, Estado estado)
        {
            // Unknown keys and service types outside the switch leave url empty, which falls
            // through to the exception below.
            var chaveWs = new ChaveWs(tipoAmbiente, tipoEmissaoWs, estado);
            var url = string.Empty;
            if (dicionario.ContainsKey(chaveWs))
            {
                var endereco = dicionario[chaveWs];
                switch (tipoWebService)
                {
                    // Both autorizacao variants share the same WsNFCeAutorizacao address.
                    case TipoWebService.NFCeAutorizacaoComZip:
                    case TipoWebService.NFCeAutorizacaoSemZip:
                        url = endereco.WsNFCeAutorizacao;
                        break;
                    case TipoWebService.NFCeRetAutorizacao:
                        url = endereco.WsNFCeRetAutorizacao;
                        break;
                    case TipoWebService.NFCeConsulta:
                        url = endereco.WsNFCeConsulta;
                        break;
                    case TipoWebService.NFCeRecepcaoEvento:
                        url = endereco.WSNFCeRecepcaoEvento;
                        break;
                    case TipoWebService.NFCeInutilizacao:
                        url = endereco.WsNFCeInutilizacao;
                        break;
                    case TipoWebService.NFCeQRCode:
                        url = endereco.NFCeQRCode;
                        break;
                    case TipoWebService.NFCeConsultaConsumidor:
                        url = endereco.NFCeConsultaChave;
                        break;
                }
            }

            // A blank or whitespace entry in the XML counts as unconfigured too, so callers get
            // either a non-empty URL or ErroDeComunicacao.
            if (string.IsNullOrWhiteSpace(url))
            {
                throw ErroDeComunicacao.UrlDaSefazNaoConfigurada(tipoAmbiente, tipoWebService, estado);
            }

            return url;
        }

        private static void PopularDicionario(WebServicesNFe webServices)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so the XML must not list
            // the same state twice for one environment and emission type; that failure would
            // surface from the constructor.
            dicionario = new Dictionary<ChaveWs, EnderecoWebService>();
            foreach (var endereco in webServices.EnderecosRegulares)
            {
                foreach (var estado in endereco.UfsIbge)
                {
                    dicionario.Add(new ChaveWs(endereco.TipoAmbiente, TipoEmissaoWebService.Regular, estado), endereco);
                }
            }

            // The SVCAN and SVCRS lists are indexed the same way under their own emission type, so
            // their entries never collide with regular ones for the same state.
            foreach (var endereco in webServices.EnderecoSVCAN)
            {
                foreach (var estado in endereco.UfsIbge)
                {
                    dicionario.Add(new ChaveWs(endereco.TipoAmbiente, TipoEmissaoWebService.SVCAN, estado), endereco);
                }
            }

            foreach (var endereco in webServices.EnderecoSVCRS)
            {
                foreach (var estado in endereco.UfsIbge)
                {
                    dicionario.Add(new ChaveWs(endereco.TipoAmbiente, TipoEmissaoWebService.SVCRS, estado), endereco);
                }
            }
        }
    }
}
