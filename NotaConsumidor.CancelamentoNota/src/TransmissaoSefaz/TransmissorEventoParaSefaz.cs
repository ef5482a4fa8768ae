/*
 * Transmitir gets the certificate, serializes and signs the event, then serializes an empty lot
 * and grafts the signed event into it. It resolves the service URL from the event's environment
 * and state, calls the web service, and wraps the reply in RetornoEnvioEventoFiscal. Domain
 * exceptions keep their message; any other exception is wrapped with a generic one. Either way the
 * failure is returned as an Erro result.
 */
using System;
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using NotaConsumidor.CancelamentoNota.TransmissaoSefaz.ObjetosDeValor;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;
using NotaConsumidor.Dominio.EstruturaParaXml.TEvento;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;
using NotaConsumidor.Dominio.PacoteXmlSchema;
using PontoDeVenda.Dominio.Certificados;

namespace NotaConsumidor.CancelamentoNota.TransmissaoSefaz
{
    /// <summary>
    /// Assina o infEvento, envia o evento num lote (envEvento) ao serviço de recepção de eventos da
    /// UF e do ambiente do evento, e devolve o retorno classificado; falhas vêm no retorno.
    /// </summary>
    internal class TransmissorEventoParaSefaz : ITransmissorEventoParaSefaz
    {
        /// <summary>
        /// Every lot sent carries this same id and holds a single event.
        /// </summary>
        private const string ID_LOTE = "1";
        private const string NameSpace = "http://www.portalfiscal.inf.br/nfe";
        private readonly IProvedorCertificado provedorCertificado;
        private readonly ISerializador serializador;
        private readonly IAssinadorXml assinadorXml;
        private readonly IComunicadorWebService comunicadorWs;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TransmissorEventoParaSefaz(IProvedorCertificado provedorCertificado, ISerializador serializador, IAssinadorXml assinadorXml, IComunicadorWebService comunicadorWs)
        {
            this.provedorCertificado = provedorCertificado;
            this.serializador = serializador;
            this.assinadorXml = assinadorXml;
            this.comunicadorWs = comunicadorWs;
        }

        public RetornoEnvioEventoFiscal Transmitir(TEvento evento)
        {
            try
            {
                logger.DebugFormat("Iniciando transmissão do evento {0} da nota {1} para Sefaz", evento.infEvento.tpEvento, evento.Chave);

                var certificado = provedorCertificado.Obter();
                // Signed with the event's Id as reference and infEvento as the tag name, in the
                // portal namespace.
                var xmlEvento = assinadorXml.AssinarXml(certificado.CertificadoExposto, serializador.SerializarXml(evento, NameSpace),
                    evento.infEvento.Id, "infEvento", NameSpace);

                // One schema version feeds both the lot and the web-service configuration, so the
                // two agree.
                var versaoSchema = ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.EnviEvento;
                var lote = new TEnvEvento(versaoSchema, ID_LOTE);
                var xmlLote = serializador.SerializarXml(lote, NameSpace);
                // The signed XML is grafted in, not serialized again with the lot, so the document
                // sent holds the signature as it was made.
                xmlLote.DocumentElement.AppendChild(xmlLote.ImportNode(xmlEvento.DocumentElement, true));

                var url = BuscadorUrlWs.Instancia.ObterUrlEventoFiscal(evento.TipoAmbiente, evento.Estado);
                var configuracao = new InfConfiguracaoWs(TipoWebService.NFCeRecepcaoEvento, url, certificado, versaoSchema, (int)evento.Estado, true, VersaoNFe.Versao4);

                // Both the lot object and its XML are passed, the XML carrying the grafted event.
                var infConsulta = comunicadorWs.EfetuarChamada<TEnvEvento, TRetEnvEvento>(configuracao, lote, xmlLote);

                logger.Debug("Transmissão realizada com sucesso. Tratando retorno...");
                // The signed event goes along so an approved result can build procEventoNFe.
                return new RetornoEnvioEventoFiscal(xmlEvento, infConsulta);
            }
            catch (NotaDoConsumidorException ex)
            {
                logger.ErrorFormat("Erro realizando transmissão do evento da nota {0} para a Sefaz. {1}", evento.Chave, ex);
                return new RetornoEnvioEventoFiscal(ex);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro inesperado ao transmitir o evento da nota {0} para a Sefaz. {1}", evento.Chave, ex);
                return new RetornoEnvioEventoFiscal(new NotaDoConsumidorException("Ocorreu um erro inesperado ao transmitir o evento para Sefaz.", ex));
            }
        }
    }
}
