/*
 * Cancels a note by sending a cancellation event through one transmitter and mapping its result to
 * a RetornoCancelamentoNota. When the event is rejected as a duplicate, a second transmitter
 * queries the note by key and environment. If that query reports the note cancelled, the existing
 * cancellation's reason, protocol and XML are returned as authorized. Other results go through
 * ObterRespostaCancelamento, which checks the result's flags in a fixed order and turns any
 * exception raised while reading them into a logged error result.
 */
namespace NotaConsumidor.CancelamentoNota.Workflows
{
    using log4net;
    using ObjetosDeValor;
    using System.Reflection;
    using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
    using NotaConsumidor.ConsultaNota.ObjetosDeValor;
    using NotaConsumidor.Dominio.EstruturaParaXml.TEvento;
    using NotaConsumidor.CancelamentoNota.TransmissaoSefaz;


    internal class WorkflowCancelamentoDeNota
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ITransmissorEventoParaSefaz transmissorEventoFiscal;
        private readonly ITransmissorConsultaNotaSefaz transmissorConsultaNota;

        public WorkflowCancelamentoDeNota(ITransmissorEventoParaSefaz transmissorEventoFiscal, ITransmissorConsultaNotaSefaz transmissorConsultaNota)
        {
            this.transmissorEventoFiscal = transmissorEventoFiscal;
            this.transmissorConsultaNota = transmissorConsultaNota;
        }

        public RetornoCancelamentoNota Cancelar(TEvento eventoCancelamento)
        {
            var retorno = transmissorEventoFiscal.Transmitir(eventoCancelamento);

            // Error is checked first, so a send that errored never triggers the duplicate query.
            if (retorno.OcorreuErro)
                return RetornoCancelamentoNota.Erro(retorno.Motivo);
            if (retorno.FoiRejeitadoDuplicidade)
            {
                var retornoConsulta = transmissorConsultaNota.Transmitir(new DadosConsultaNota(eventoCancelamento.Chave, eventoCancelamento.TipoAmbiente));
                // If the query does not report a cancellation, control falls through to the
                // ordinary mapping of the first send's result.
                if (retornoConsulta.FoiCancelada)
                {
                    var retornoCancelamento = retornoConsulta.DadosCancelamento;
                    return RetornoCancelamentoNota.Autorizado(retornoCancelamento.Motivo, retornoCancelamento.Protocolo, retornoCancelamento.Xml);
                }
            }
            return ObterRespostaCancelamento(retorno);
        }

        private RetornoCancelamentoNota ObterRespostaCancelamento(RetornoEnvioEventoFiscal retorno)
        {
            // Only exceptions raised while building the response are caught here; those from the
            // Transmitir calls in Cancelar are not.
            try
            {
                if (retorno.FoiAutorizado)
                    return RetornoCancelamentoNota.Autorizado(retorno.Motivo, retorno.Protocolo, retorno.XmlProcEvento);
                if (retorno.FoiRejeitadoForaDoPrazo)
                    return RetornoCancelamentoNota.RejeitadoForaDoPrazo(retorno.Motivo);
                if(retorno.FoiRejeitado)
                    return RetornoCancelamentoNota.Erro(retorno.Motivo);

                // Reached when none of the checked flags is set.
                return RetornoCancelamentoNota.Erro("Retorno da transmissão não foi reconhecido");
            }
            catch (System.Exception ex)
            {
                logger.ErrorFormat("Erro ao gerar retorno para o cancelamento. {0}", ex);
                return RetornoCancelamentoNota.Erro(string.Format("Erro gerando o retorno. {0}", ex.Message));
            }

        }
    }

    /// <summary>
    /// Two outcomes of a cancellation operation, numbered from one, so zero matches neither.
    /// </summary>
    enum SituacaoOperacaoCancelamento
    {
        Sucesso = 1,
        Erro = 2,
    }
}
