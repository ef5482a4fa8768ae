/*
 * Turns a point-of-sale request to discard an unused consumer invoice into a SEFAZ access key and
 * hands it to the workflow, which decides between cancelling the invoice and voiding its number.
 * Issuer data comes from the provider on every call, and the result is logged before it goes back
 * to the point of sale.
 */
using System.Reflection;
using NotaConsumidor.CancelamentoNota.TransmissaoSefaz;
using NotaConsumidor.ConsultaNota.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.ObjetosDeValor;
using NotaConsumidor.InutilizacaoNota.TransmissaoSefaz;
using NotaConsumidor.NotaNaoUtilizada.Wokflows;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using log4net;

namespace NotaConsumidor.NotaNaoUtilizada.Clientes
{
    internal class ClienteNotaNaoUtilizada : IClienteNotaNaoUtilizada
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly WorkflowDeNotaNaoUtilizada workflowNotaNaoUtilizada;
        private readonly IProvedorDadosEmissorNota provedorDadosEmissorNota;
        
        public ClienteNotaNaoUtilizada(IProvedorDadosEmissorNota provedorDadosEmissorNota,
            ITransmissorConsultaNotaSefaz transmissorConsultaNota,
            ITransmissorEventoParaSefaz transmissorEventoSefaz, 
            ITransmissorInutilizacaoSefaz transmissorInutilizacao)
        {
            this.provedorDadosEmissorNota = provedorDadosEmissorNota;

            // The client creates its own workflow from the three injected transmitters and keeps
            // only the issuer provider. The query transmitter is used only inside the workflow.
            workflowNotaNaoUtilizada = new WorkflowDeNotaNaoUtilizada(transmissorEventoSefaz, transmissorInutilizacao, transmissorConsultaNota);            
        }

        public IResultadoNotaNaoUtilizada CancelarOuInutilizar(IDadosNotaNaoUtilizada dadosNotaNaoUtilizada)
        {
            // Fetched before the key is built because the fallback key needs the issuer's state
            // code and CNPJ.
            var dadosEmissor = provedorDadosEmissorNota.ObterDadosEmissor();

            // Model 65 is fixed here, so every key built by this client is for a consumer invoice;
            // series and number come from the point of sale, state code and CNPJ from the issuer
            // provider.
            // The stored key is the one SEFAZ knows; a failed online note never stored one.
            var dadosChaveNFCe = !string.IsNullOrEmpty(dadosNotaNaoUtilizada.Chave) ? new ChaveNFCe(dadosNotaNaoUtilizada.Chave) : new
                ChaveNFCe(
                    dadosEmissor.CodigoUF,
                    dadosNotaNaoUtilizada.DataHoraEmissao,
                    dadosEmissor.CNPJ,
                    65,
                    dadosNotaNaoUtilizada.Serie,
                    dadosNotaNaoUtilizada.Numero,
                    dadosNotaNaoUtilizada.EmContingencia ? TipoEmissao.ContingenciaOffline : TipoEmissao.Normal
                    );
            
            // The point-of-sale environment value is cast straight to TipoAmbiente, so both enums
            // must share numeric values. The reason text passes through unchanged to the
            // cancellation event or the voiding request.
            var retornoNotaNaoUtilizada = 
                this.workflowNotaNaoUtilizada.NaoUtilizar(dadosChaveNFCe, (TipoAmbiente)dadosNotaNaoUtilizada.AmbienteEmissao, dadosNotaNaoUtilizada.Motivo);

            // The result's ToString lists the operation and resend states plus the nested sale,
            // cancellation and voiding data.
            logger.DebugFormat("Retornando ao PDV: {0}", retornoNotaNaoUtilizada);

            return retornoNotaNaoUtilizada;
        }
    }
}
