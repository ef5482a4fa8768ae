/*
 * Runs one note-status query against the Sefaz web service and turns every outcome into a
 * RetornoEnvioConsultaSituacaoNota. Transmitir first obtains the certificate. It then asks the
 * factory for the endpoint configuration that matches the environment and the state taken from the
 * access key. Next it builds a TConsSitNFev2 request, serializes it, and hands both the object and
 * the XML to the web-service communicator, which yields a typed TRetConsSitNFev2 result. Failures
 * are not thrown to the caller; they come back inside the same return type.
 */
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.Core.Extensions;
using log4net;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor;
using NotaConsumidor.Dominio.Endereco;
using NotaConsumidor.Dominio.Erros;
using PontoDeVenda.Dominio.Certificados;
using System;
using System.Reflection;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz
{
    internal class TransmissorConsultaNotaSefaz : ITransmissorConsultaNotaSefaz
    {
        private readonly IProvedorCertificado provedorCertificado;
        private readonly ConfiguracaoConsultaNotaWsFactory configuracaoConsultaNotaWsFactory;
        private readonly ISerializador serializador;
        private readonly IComunicadorWebService comunicadorWs;
        /// <summary>
        /// Logger is named after the declaring type, found through reflection when the field is
        /// initialized.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public TransmissorConsultaNotaSefaz(
            IProvedorCertificado provedorCertificado,
            ConfiguracaoConsultaNotaWsFactory configuracaoConsultaNotaWsFactory,
            ISerializador serializador,
            IComunicadorWebService comunicadorWs)
        {
            this.provedorCertificado = provedorCertificado;
            this.configuracaoConsultaNotaWsFactory = configuracaoConsultaNotaWsFactory;
            this.serializador = serializador;
            this.comunicadorWs = comunicadorWs;
        }

        public RetornoEnvioConsultaSituacaoNota Transmitir(DadosConsultaNota dadosConsultaNota)
        {

            try
            {
                logger.Debug("Iniciando transmissão da consulta para Sefaz");

                var certificado = provedorCertificado.Obter();

                // The certificate is obtained first because the endpoint configuration is built
                // with it.
                var infConfiguracaoWs = configuracaoConsultaNotaWsFactory.CriarParaConsultarNota(
                    dadosConsultaNota.TipoAmbiente,
                    (Estado) dadosConsultaNota.ChaveNFCe.CodigoUF,
                    certificado);

                // The environment is sent as its integer value in string form, together with the
                // full access key.
                var tConsSitNFev2 = new TConsSitNFev2(dadosConsultaNota.TipoAmbiente.ObterValorIntComoString(), dadosConsultaNota.ChaveNFCe.Chave);
                var xmlParaTransmissao = this.serializador.SerializarXml(tConsSitNFev2, "http://www.portalfiscal.inf.br/nfe");

                // Both the request object and its pre-serialized XML are passed; the second type
                // argument fixes the response type.
                var infConsultaWs =
                    this.comunicadorWs.EfetuarChamada<TConsSitNFev2, TRetConsSitNFev2>(infConfiguracaoWs, tConsSitNFev2, xmlParaTransmissao);

                logger.Debug("Transmissão realizada com sucesso. Tratando retorno...");
                return new RetornoEnvioConsultaSituacaoNota(infConsultaWs);

            }
            catch (NotaDoConsumidorException ex)
            {
                // Domain exceptions are wrapped as they are, keeping their own error details.
                logger.ErrorFormat("Erro realizando transmissão da consulta de nota {0} para a Sefaz. {1}", dadosConsultaNota.ChaveNFCe, ex);
                return new RetornoEnvioConsultaSituacaoNota(ex);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro inesperado ao transmitir a consulta de nota {0} para a Sefaz. {1}", dadosConsultaNota.ChaveNFCe, ex);
                // Any other exception is converted into a transmission error, so no exception
                // leaves Transmitir.
                return new RetornoEnvioConsultaSituacaoNota(ErroDeTransmissao.ErroInesperadoAoTransmitirConsultaDeNotaParaSefaz(ex));
            }
        }
    }
}
