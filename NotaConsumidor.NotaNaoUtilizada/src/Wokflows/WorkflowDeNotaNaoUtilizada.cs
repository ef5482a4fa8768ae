/*
 * Decides how an unused consumer invoice is discarded by first asking SEFAZ for the status of its
 * key. Query errors and SEFAZ outages end in a retryable error, and an already cancelled invoice
 * is reported as cancelled from the query data. An authorized invoice gets a cancellation event
 * carrying its authorization protocol, and anything else has its number voided. The two
 * ObterRetorno overloads turn the transmission response into a RetornoNotaNaoUtilizada, marking
 * unrecognized responses and failures while reading them as retryable.
 */
using System;
using System.Reflection;
using NotaConsumidor.CancelamentoNota.TransmissaoSefaz;
using NotaConsumidor.ConsultaNota.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.EstruturaParaXml.TEvento;
using NotaConsumidor.Dominio.EstruturaParaXml.TInutilizacao;
using NotaConsumidor.Dominio.ObjetosDeValor;
using NotaConsumidor.InutilizacaoNota.TransmissaoSefaz;
using log4net;

namespace NotaConsumidor.NotaNaoUtilizada.Wokflows
{
    internal class WorkflowDeNotaNaoUtilizada
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ITransmissorEventoParaSefaz transmissorEventoSefaz;
        private readonly ITransmissorInutilizacaoSefaz transmissorInutilizacaoSefaz;
        private readonly ITransmissorConsultaNotaSefaz transmissorConsultaNota;

        public WorkflowDeNotaNaoUtilizada(ITransmissorEventoParaSefaz transmissorEventoSefaz,
            ITransmissorInutilizacaoSefaz transmissorInutilizacaoSefaz,
            ITransmissorConsultaNotaSefaz transmissorConsultaNota)
        {
            this.transmissorEventoSefaz = transmissorEventoSefaz;
            this.transmissorInutilizacaoSefaz = transmissorInutilizacaoSefaz;
            this.transmissorConsultaNota = transmissorConsultaNota;
        }

        /// <summary>
        /// The checks run in a fixed order: failures first, then cancelled, then authorized.
        /// Because of this order, a cancelled invoice never receives a second cancellation event.
        /// </summary>
        public RetornoNotaNaoUtilizada NaoUtilizar(ChaveNFCe chaveNFCe, TipoAmbiente tipoAmbiente, string motivo)
        {
			var retornoConsultaSituacaoNotaSefaz = transmissorConsultaNota.Transmitir(new DadosConsultaNota(chaveNFCe.Chave, tipoAmbiente));

            if (retornoConsultaSituacaoNotaSefaz.OcorreuErro)
            {
	            // Nothing was sent, so the point of sale is told to retry, and the query's own
	            // reason is passed on.
	            return RetornoNotaNaoUtilizada.Erro(retornoConsultaSituacaoNotaSefaz.Motivo, SituacaoReenvioNotaNaoUtilizada.DeveReenviar);
            }

            if (retornoConsultaSituacaoNotaSefaz.SefazEstaComProblemas)
            {
	            return RetornoNotaNaoUtilizada.Erro(retornoConsultaSituacaoNotaSefaz.Motivo, SituacaoReenvioNotaNaoUtilizada.DeveReenviar);
            }

            // The query's cancellation data is reused as is, and no sale data is attached here.
            if (retornoConsultaSituacaoNotaSefaz.FoiCancelada)
            {
	            var dadosCancelamento = retornoConsultaSituacaoNotaSefaz.DadosCancelamento;
	            return RetornoNotaNaoUtilizada.Cancelado(dadosCancelamento.Motivo, dadosCancelamento.Protocolo, dadosCancelamento.Xml);
            }

			// Every status that is not an error, an outage, a cancellation or an authorization
			// falls through to voiding the number.
			if (retornoConsultaSituacaoNotaSefaz.FoiAutorizado)
			{
				return NaoUtilizarSendoAutorizado(chaveNFCe, tipoAmbiente, motivo, retornoConsultaSituacaoNotaSefaz);				
			}
            else
            {
                return NaoUtilizarSendoNaoAutorizado(chaveNFCe, tipoAmbiente, motivo);
            }
        }

		private RetornoNotaNaoUtilizada NaoUtilizarSendoAutorizado(ChaveNFCe chaveNFCe, TipoAmbiente tipoAmbiente, string motivo, RetornoEnvioConsultaSituacaoNota retornoConsultaSituacaoNotaSefaz)
		{
			// The cancellation needs the authorization protocol, which is why the status query
			// must come first.
			var retornoEventoParaTransmissao = TEvento.CriarParaCancelamento(
                                (int)tipoAmbiente,
                                chaveNFCe,
                                retornoConsultaSituacaoNotaSefaz.Protocolo,
                                motivo
                                );

			// Exceptions from the transmitters are not caught in this class. Only the reading of
			// the response inside ObterRetorno is guarded.
			var retornoTransmissao = transmissorEventoSefaz.Transmitir(retornoEventoParaTransmissao);
			
			// Sale data is built after the transmission and attached to success, rejection and
			// unrecognized responses, but not to the exception path.
			var dadosVenda = ObterDadosVendas(retornoConsultaSituacaoNotaSefaz);			
			
			return ObterRetorno(retornoTransmissao, dadosVenda);
		}

		private RetornoNotaNaoUtilizada NaoUtilizarSendoNaoAutorizado(ChaveNFCe chaveNFCe, TipoAmbiente tipoAmbiente, string motivo)
		{
			// The voiding request receives the same key and reason. No query data is passed
			// because there is no authorization to reference.
			var retornoEventoParaTransmissao = TInutNFe.Criar(
                                (int)tipoAmbiente,
                                chaveNFCe,
                                motivo);

			var retornoTransmissao = transmissorInutilizacaoSefaz.Transmitir(retornoEventoParaTransmissao);
			
			return ObterRetorno(retornoTransmissao);
		}

        /// <summary>
        /// Checks authorized before rejected. A SEFAZ rejection disables resending, while a
        /// response matching neither flag is treated as unrecognized and retryable.
        /// </summary>
        private RetornoNotaNaoUtilizada ObterRetorno(RetornoEnvioInutilizacao retornoInutilizacao)
        {
            try
            {
                if (retornoInutilizacao.FoiAutorizado)
                {
                    return RetornoNotaNaoUtilizada.Inutilizada(retornoInutilizacao.Motivo,
                        retornoInutilizacao.Protocolo,
                        retornoInutilizacao.XmlInutilizacao);
                }

                if (retornoInutilizacao.FoiRejeitado)
                {
                    return
                        RetornoNotaNaoUtilizada.Erro(retornoInutilizacao.Motivo,
                            SituacaoReenvioNotaNaoUtilizada.NaoDeveReenviar);
                }

                return RetornoNotaNaoUtilizada.Erro("Retorno da transmissão não foi reconhecido",
                    SituacaoReenvioNotaNaoUtilizada.DeveReenviar);
            }
            catch (Exception ex)
            {
                // Any exception while reading the response, such as one from a null response, is
                // logged and turned into a retryable error carrying the exception message.
                logger.ErrorFormat("Erro ao gerar retorno para o cancelamento por nota não utilizada. {0}", ex);

                return RetornoNotaNaoUtilizada.Erro(string.Format("Erro gerando o retorno. {0}", ex.Message), SituacaoReenvioNotaNaoUtilizada.DeveReenviar);
            }
        }

        /// <summary>
        /// Same decision as the voiding overload, with the sale data attached so the point of sale
        /// keeps the authorization even when the cancellation is rejected.
        /// </summary>
        private RetornoNotaNaoUtilizada ObterRetorno(RetornoEnvioEventoFiscal retornoCancelamento, DadosRetornoVenda dadosVenda)
        {
            try
            {
                if (retornoCancelamento.FoiAutorizado)
                {
                    return RetornoNotaNaoUtilizada.Cancelado(retornoCancelamento.Motivo,
                        retornoCancelamento.Protocolo,
                        retornoCancelamento.XmlProcEvento,
                        dadosVenda);
                }

                if (retornoCancelamento.FoiRejeitado)
                {
                    return
                        RetornoNotaNaoUtilizada.Erro(retornoCancelamento.Motivo,
                            SituacaoReenvioNotaNaoUtilizada.NaoDeveReenviar,
                            dadosVenda);
                }

                return RetornoNotaNaoUtilizada.Erro("Retorno da transmissão não foi reconhecido",
                    SituacaoReenvioNotaNaoUtilizada.DeveReenviar,
                    dadosVenda);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro ao gerar retorno para o cancelamento por nota não utilizada. {0}", ex);

                // Unlike the other branches, this error is returned without sale data.
                return RetornoNotaNaoUtilizada.Erro(string.Format("Erro gerando o retorno. {0}", ex.Message), SituacaoReenvioNotaNaoUtilizada.DeveReenviar);
            }
        }

        /// <summary>
        /// Copies the key, authorization date, protocol and protocol XML from the status query into
        /// the record returned to the point of sale.
        /// </summary>
        private DadosRetornoVenda ObterDadosVendas(RetornoEnvioConsultaSituacaoNota retornoConsulta)
        {
            var dadosVenda = new DadosRetornoVenda();
            dadosVenda.Chave = retornoConsulta.Chave;
            dadosVenda.DataHoraAutorizacao = retornoConsulta.DataAutorizacao;
            dadosVenda.Protocolo = retornoConsulta.Protocolo;
            dadosVenda.Xml = retornoConsulta.XmlProtNFe;

            return dadosVenda;
        }
    }
}
