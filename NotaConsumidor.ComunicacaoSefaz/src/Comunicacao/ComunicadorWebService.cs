/*
 * Carries one SEFAZ request from its configuration to a typed answer. EfetuarChamada builds the
 * InfConsultaWs record and creates the SOAP call for the configured TipoWebService. It gives that
 * call its URL and certificate, sends the request root, stores the returned document and finally
 * deserializes it into TRetorno. Each stage has its own try block, so every failure is reported as
 * happening either before or after the message may have reached SEFAZ. The record handed to the
 * error already holds whatever was filled in up to that point.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    /// <summary>
    /// Sends the message through the SOAP call of the configured service and reads the answer as
    /// TRetorno. When TRetorno is an interface, the answer is read as the class of TRetorno's
    /// assembly that implements it and whose XmlRoot is the answer's root element
    /// (retEnviNFe, retConsReciNFe...).
    /// </summary>
    public class ComunicadorWebService : IComunicadorWebService
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IDeserializador deserializador = new Deserializador();

        public InfConsultaWs<TEnvio, TRetorno> EfetuarChamada<TEnvio, TRetorno>(InfConfiguracaoWs configuracao, TEnvio objetoEnviado, XmlDocument xmlEnviado)
        {
            var infConsulta = new InfConsultaWs<TEnvio, TRetorno>(configuracao, objetoEnviado, xmlEnviado);
            IChamadaAUmWebService chamada;

            // A setup failure means nothing was sent, so it is raised as ErroAntesDoEnvio. This
            // includes an unknown TipoWebService rejected by CriarChamada.
            try
            {
                chamada = CriarChamada(configuracao.TipoWebService);
                chamada.Url = configuracao.Url;
                chamada.Certificado = configuracao.Certificado;
            }
            catch (Exception ex)
            {
                throw ErroDeComunicacao.ErroAntesDoEnvio(infConsulta, ex);
            }

            try
            {
                logger.DebugFormat("Enviando para a Sefaz. {0}", configuracao);
                // Only the root element is sent. The returned XmlDocument is stored before
                // deserialization, so a later error still carries the raw answer.
                infConsulta.XmlRetornado = chamada.FazerRequisicao(xmlEnviado.DocumentElement);
            }
            catch (WebException ex) when (NaoChegouAoServidor(ex.Status))
            {
                throw ErroDeComunicacao.ErroAntesDoEnvio(infConsulta, ex);
            }
            catch (Exception ex)
            {
                // Any other failure is treated as possibly having reached SEFAZ, a timeout or a
                // SOAP fault included.
                throw ErroDeComunicacao.ErroAposEnvio(infConsulta, ex);
            }

            try
            {
                // Deserialization failures are after-send errors because the answer already
                // arrived. This includes the case where ObterTipoRetorno finds no matching type.
                var tipoRetorno = ObterTipoRetorno(typeof(TRetorno), infConsulta.XmlRetornado.DocumentElement);
                infConsulta.ObjetoRetornado = (TRetorno)deserializador.DeserializarXml(tipoRetorno, infConsulta.XmlRetornado);
            }
            catch (Exception ex)
            {
                throw ErroDeComunicacao.ErroAposEnvio(infConsulta, ex);
            }

            logger.DebugFormat("Retorno da Sefaz. {0}", infConsulta);
            return infConsulta;
        }

        private static IChamadaAUmWebService CriarChamada(TipoWebService tipoWebService)
        {
            switch (tipoWebService)
            {
                // Both authorization variants map to the same SOAP call; nothing in this method
                // tells them apart.
                case TipoWebService.NFCeAutorizacaoComZip:
                case TipoWebService.NFCeAutorizacaoSemZip:
                    return new ChamadaNFeAutorizacao4();
                case TipoWebService.NFCeRetAutorizacao:
                    return new ChamadaNFeRetAutorizacao4();
                case TipoWebService.NFCeConsulta:
                    return new ChamadaNFeConsultaProtocolo4();
                case TipoWebService.NFCeRecepcaoEvento:
                    return new ChamadaNFeRecepcaoEvento4();
                case TipoWebService.NFCeInutilizacao:
                    return new ChamadaNFeInutilizacao4();
                default:
                    throw new ArgumentException("Serviço da Sefaz sem chamada SOAP: " + tipoWebService);
            }
        }

        /// <summary>
        /// Name lookup, connection and TLS handshake failures happen before any of the message is
        /// sent. Every other failure, a timeout included, may come after SEFAZ got it.
        /// </summary>
        private static bool NaoChegouAoServidor(WebExceptionStatus status)
        {
            return status == WebExceptionStatus.NameResolutionFailure
                || status == WebExceptionStatus.ProxyNameResolutionFailure
                || status == WebExceptionStatus.ConnectFailure
                || status == WebExceptionStatus.SecureChannelFailure
                || status == WebExceptionStatus.TrustFailure;
        }

        private static Type ObterTipoRetorno(Type tipoRetorno, XmlElement raiz)
        {
            // A concrete TRetorno is used as it is, whatever the answer's root element.
            if (!tipoRetorno.IsInterface && !tipoRetorno.IsAbstract)
            {
                return tipoRetorno;
            }

            // For example, with an interface TRetorno and a root retInutNFe in the nfe namespace,
            // this picks the first non-abstract implementer in TRetorno's assembly that declares
            // an XmlRoot with exactly that name and namespace. The attribute must sit on the class
            // itself, and First throws when no type matches.
            return tipoRetorno.Assembly.GetTypes().First(t => tipoRetorno.IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttributes(typeof(XmlRootAttribute), false)
                .Cast<XmlRootAttribute>().Any(r => r.ElementName == raiz.LocalName && r.Namespace == raiz.NamespaceURI));
        }
    }
}
