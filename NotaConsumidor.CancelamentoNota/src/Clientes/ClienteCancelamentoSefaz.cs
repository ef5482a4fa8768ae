using System.Reflection;
using log4net;
using NotaConsumidor.CancelamentoNota.TransmissaoSefaz;
using NotaConsumidor.CancelamentoNota.Workflows;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.EstruturaParaXml.TEvento;
using NotaConsumidor.Dominio.ObjetosDeValor;
using PontoDeVenda.Dominio.Cancelamentos;

namespace NotaConsumidor.CancelamentoNota.Clientes
{
    /// <summary>
    /// Entrada do ponto de venda: monta o evento de cancelamento com a chave e o protocolo da nota
    /// autorizada e o entrega ao workflow.
    /// </summary>
    internal class ClienteCancelamentoSefaz : IClienteCancelamentoSefaz
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly WorkflowCancelamentoDeNota workflowCancelamento;

        public ClienteCancelamentoSefaz(ITransmissorEventoParaSefaz transmissorEventoFiscal, ITransmissorConsultaNotaSefaz transmissorConsultaNota)
        {
            workflowCancelamento = new WorkflowCancelamentoDeNota(transmissorEventoFiscal, transmissorConsultaNota);
        }

        public IResultadoCancelamentoNota SolicitarCancelamento(IDadosCancelamento cancelamento)
        {
            // The environment goes as the same int (Producao 1, Homologacao 2), as the emission
            // wrote tpAmb.
            var evento = TEvento.CriarParaCancelamento(
                (int)(TipoAmbiente)cancelamento.AmbienteEmissao,
                new ChaveNFCe(cancelamento.ChaveNotaAutorizada),
                cancelamento.ProtocoloNotaAutorizada,
                cancelamento.Motivo,
                cancelamento.DataHora);

            var retorno = workflowCancelamento.Cancelar(evento);

            logger.DebugFormat("Retornando ao PDV: {0}", retorno);

            return retorno;
        }
    }
}
