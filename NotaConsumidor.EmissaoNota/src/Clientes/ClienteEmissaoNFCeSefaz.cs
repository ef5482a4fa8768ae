/*
 * Turns a sale into a consumer note document and sends it down one of three prepared paths: online
 * emission, offline contingency emission, or resending a note first issued in contingency. The
 * constructor builds all three workflows once from the shared collaborators. Each call then
 * fetches the issuer data from the provider and converts the sale with the emission type that
 * matches its path. It hands the document to the chosen workflow, logs the result and returns it
 * to the caller.
 */
#region

using System.Reflection;
using log4net;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
using NotaConsumidor.Dominio;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.QRCode;
using NotaConsumidor.EmissaoNota.Conversor;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz;
using NotaConsumidor.EmissaoNota.Workflows;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.Vendas.Entidades;
#endregion

namespace NotaConsumidor.EmissaoNota.Clientes
{
    internal class ClienteEmissaoNFCeSefaz : IEmissorNotaConsumidor
    {
        #region Fields

        private readonly IProvedorDadosEmissorNota provedorDadosEmissor;
        /// <summary>
        /// The logger is named after the declaring type, so its messages appear under this class in
        /// the log4net output.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly IConversorVendaParaNFCe conversor;
        private readonly WorkflowEmissaoDeNotaOnline workflowEmissaoNFCeOnline;
        private readonly WorkflowEmissaoDeNotaOffline workflowEmissaoNFCeOffline;
        private readonly WorkflowReemissaoDeNotaEmContingencia workflowReemissaoNFCe;

        #endregion

        public ClienteEmissaoNFCeSefaz(IProvedorDadosEmissorNota provedorDadosEmissor,
          ITransmissorConsultaNotaSefaz transmissorConsultaNota, ITransmissorNotaParaSefaz transmissorNota, 
            GeradorLoteNFCe geradorLoteNFCe, IGeradorQRCodeNFCe geradorQRCodeNFCe, IConversorVendaParaNFCe conversor)
        {
            this.provedorDadosEmissor = provedorDadosEmissor;
            this.conversor = conversor;

            // The online and resend workflows get the same transmitters, lot generator and QR code
            // generator; the offline workflow gets no transmitter, only issuer data and the QR
            // code generator.
            workflowEmissaoNFCeOnline = new WorkflowEmissaoDeNotaOnline(transmissorConsultaNota, transmissorNota,
                provedorDadosEmissor, geradorLoteNFCe, geradorQRCodeNFCe);

            workflowEmissaoNFCeOffline = new WorkflowEmissaoDeNotaOffline(provedorDadosEmissor, geradorQRCodeNFCe);

            workflowReemissaoNFCe = new WorkflowReemissaoDeNotaEmContingencia(transmissorConsultaNota, transmissorNota,
                provedorDadosEmissor, geradorLoteNFCe, geradorQRCodeNFCe);
        }

        public IResultadoEmissaoNota Emitir(Venda venda)
        {
            IResultadoEmissaoNota resultado;
            TNFev2 notaConsumidorConvertida;
            
            // The sale's own flag chooses the path, and the emission type given to the converter
            // must match it: offline contingency for the offline workflow, direct web service for
            // the online one.
            if (venda.EmissaoEmContingencia)
            {
                notaConsumidorConvertida = conversor.Converter(venda, provedorDadosEmissor.ObterDadosEmissor(), TipoEmissao.EmitidoEmContingenciaOffline);
                resultado = workflowEmissaoNFCeOffline.EmitirEmContingencia(notaConsumidorConvertida);
            }
            else
            {
                notaConsumidorConvertida = conversor.Converter(venda, provedorDadosEmissor.ObterDadosEmissor(), TipoEmissao.EmitindoDiretoNoWebService);
                resultado = workflowEmissaoNFCeOnline.Emitir(notaConsumidorConvertida);
            }

            logger.DebugFormat("Retornando ao PDV: {0}", resultado);

            return resultado;
        }

        public IResultadoReenvioNotaEmitidaEmContingencia ReenviarNotaEmitidaEmContingencia(Venda venda)
        {
            // Resending converts with the same offline contingency type as the contingency branch
            // of Emitir, so the rebuilt document carries the emission type it was first issued
            // with.
            var documento = conversor.Converter(venda, provedorDadosEmissor.ObterDadosEmissor(), TipoEmissao.EmitidoEmContingenciaOffline);
            var resultado = workflowReemissaoNFCe.ReEmitir(documento);

            logger.DebugFormat("Retornando ao PDV: {0}", resultado);

            return resultado;
        }
    }
}
