/*
 * Sends one voiding request to SEFAZ and never lets an exception escape: every failure becomes an
 * Erro RetornoEnvioInutilizacao. The request is serialized, signed and routed by its environment
 * and state to the voiding service. The signed document is both what travels and what later goes
 * into procInutNFe.
 */
using System;
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;
using NotaConsumidor.Dominio.EstruturaParaXml.TInutilizacao;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;
using NotaConsumidor.InutilizacaoNota.TransmissaoSefaz.ObjetosDeValor;
using PontoDeVenda.Dominio.Certificados;

namespace NotaConsumidor.InutilizacaoNota.TransmissaoSefaz
{
    /// <summary>
    /// Assina o infInut e envia o pedido ao serviço de inutilização da UF e do ambiente do pedido;
    /// falhas vêm no retorno.
    /// </summary>
    internal class TransmissorInutilizacaoSefaz : ITransmissorInutilizacaoSefaz
    {
        private const string NameSpace = "http://www.portalfiscal.inf.br/nfe";
        private readonly IProvedorCertificado provedorCertificado;
        private readonly ISerializador serializador;
        private readonly IAssinadorXml assinadorXml;
        private readonly IComunicadorWebService comunicadorWs;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TransmissorInutilizacaoSefaz(IProvedorCertificado provedorCertificado, ISerializador serializador, IAssinadorXml assinadorXml, IComunicadorWebService comunicadorWs)
        {
            this.provedorCertificado = provedorCertificado;
            this.serializador = serializador;
            this.assinadorXml = assinadorXml;
            this.comunicadorWs = comunicadorWs;
        }

        public RetornoEnvioInutilizacao Transmitir(TInutNFe inutilizacao)
        {
            try
            {
                logger.DebugFormat("Iniciando transmissão da inutilização {0} para Sefaz", inutilizacao);

                // The certificate is fetched once and used both to sign the request and for the
                // call itself.
                var certificado = provedorCertificado.Obter();
                // Signing runs after serialization and covers the infInut element identified by
                // infInut.Id, so that Id must be set beforehand. Only the signed document is sent.
                var xmlInutilizacao = assinadorXml.AssinarXml(certificado.CertificadoExposto, serializador.SerializarXml(inutilizacao, NameSpace),
                    inutilizacao.infInut.Id, "infInut", NameSpace);

                var url = BuscadorUrlWs.Instancia.ObterUrlInutilizacao(inutilizacao.TipoAmbiente, inutilizacao.Estado);
                // NFCeInutilizacao makes ComunicadorWebService create ChamadaNFeInutilizacao4. The
                // state's numeric code and the request's versao also go into the configuration.
                var configuracao = new InfConfiguracaoWs(TipoWebService.NFCeInutilizacao, url, certificado, inutilizacao.versao, (int)inutilizacao.Estado, true, VersaoNFe.Versao4);

                var infConsulta = comunicadorWs.EfetuarChamada<TInutNFe, TRetInutNFe>(configuracao, inutilizacao, xmlInutilizacao);

                logger.Debug("Transmissão realizada com sucesso. Tratando retorno...");
                // The same signed document is passed in again, so that an approved answer can be
                // wrapped together with it.
                return new RetornoEnvioInutilizacao(xmlInutilizacao, infConsulta);
            }
            catch (NotaDoConsumidorException ex)
            {
                logger.ErrorFormat("Erro realizando transmissão da inutilização {0} para a Sefaz. {1}", inutilizacao, ex);
                // Known errors keep their own message as Motivo.
                return new RetornoEnvioInutilizacao(ex);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro inesperado ao transmitir a inutilização {0} para a Sefaz. {1}", inutilizacao, ex);
                // Any other exception is replaced by a generic message; the original is kept as
                // the inner exception and in the log.
                return new RetornoEnvioInutilizacao(new NotaDoConsumidorException("Ocorreu um erro inesperado ao transmitir a inutilização para Sefaz.", ex));
            }
        }
    }
}
