/*
 * Issues a consumer invoice in offline contingency. The note is consolidated and then processed
 * locally by EmissorNFCeOffLine. On authorization, a QR code is built from the issuer's CSC token,
 * the state's QR URL and the digest value from the offline result. Every reported failure, and any
 * exception raised while building the result, comes back as Erro with the number marked
 * SeraLiberado.
 */
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.Impressao;
using NotaConsumidor.Dominio.QRCode;
using NotaConsumidor.EmissaoNota.Consolidacao;
using NotaConsumidor.EmissaoNota.ContingenciaOffLine;
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace NotaConsumidor.EmissaoNota.Workflows
{
    internal class WorkflowEmissaoDeNotaOffline
    {
        private readonly IProvedorDadosEmissorNota provedorDadosEmissor;
        private readonly ConsolidadorNFCeFactory consolidadorFactory;
        private readonly IGeradorQRCodeNFCe geradorQRCodeNFCe;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly EmissorNFCeOffLine emissorOffLine;

        public WorkflowEmissaoDeNotaOffline(IProvedorDadosEmissorNota provedorDadosEmissor, IGeradorQRCodeNFCe geradorQRCodeNFCe)
        {
            this.provedorDadosEmissor = provedorDadosEmissor;
            consolidadorFactory = new ConsolidadorNFCeFactory();
            this.geradorQRCodeNFCe = geradorQRCodeNFCe;

            // The offline emitter is created once per workflow instance and reused on every
            // EmitirEmContingencia call.
            emissorOffLine = new EmissorNFCeOffLine(new Serializador(), new CalculadorDigestValue(false));
        }

        public IResultadoEmissaoNota EmitirEmContingencia(TNFev2 nfce)
        {
            // A consolidator is requested from the factory on each call. A consolidation error
            // stops the flow before anything is emitted, and the number is released.
            var consolidador = consolidadorFactory.Obter();
            var retornoConsolidacao = consolidador.Consolidar(nfce);
            if( retornoConsolidacao.OcorreuErro ) return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.SeraLiberado, retornoConsolidacao.Descricao );

            // Only errors the emitter reports are turned into a result here; exceptions from the
            // consolidator or the emitter are not caught in this method.
            var retorno = emissorOffLine.Emitir( nfce );
            if( retorno.OcorreuErro ) return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.SeraLiberado, retorno.Motivo);

            return ObterRetornoEmissaoOffLine( nfce, retorno);
        }

        private RetornoEmissaoNota ObterRetornoEmissaoOffLine(TNFev2 nfce, RetornoEmissaoOffLine retorno)
        {
            try
            {
                // Issuer data, the token and both URLs are obtained before the authorization
                // check, so a failure in any of them lands in the catch below whatever the
                // emission outcome was.
                var dadosEmissor = provedorDadosEmissor.ObterDadosEmissor();
                var token = new TokenImpressao(dadosEmissor.IdCsc, dadosEmissor.Csc);
                var urlConsultaQrCode = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlQRCode(nfce.TipoAmbiente, nfce.Estado);
                var urlConsultaNota = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlConsultaConsumidor(nfce.TipoAmbiente, nfce.Estado);

                if (retorno.FoiAutorizado)
                {
                    // The QR code uses the digest value returned by the offline emission, so it
                    // matches the locally produced XML.
                    var qrCode = geradorQRCodeNFCe.Gerar(urlConsultaQrCode, token.Token, token.IdToken, nfce, retorno.DigVal);

                    // No protocol is passed, and the processed XML comes ready from the offline
                    // result.
                    return RetornoEmissaoNota.AutorizadoOffLine(retorno.Chave,
                                                       retorno.Motivo,
                                                       retorno.DataAutorizacao,
                                                       nfce.ValorTotalDosTributos,
                                                       qrCode,
                                                       urlConsultaNota,
                                                       retorno.XmlProcNFe);
                }

                // A result that was not authorized releases the number here, whereas the online
                // workflow keeps unrecognized outcomes as Utilizado.
                return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.SeraLiberado, "Retorno da emissão offline não foi reconhecido");
            }
            catch (System.Exception e)
            {
                logger.ErrorFormat("Erro ao gerar retorno para a emissão. {0}", e);
                // Only e.Message reaches the result text; the full exception goes to the log.
                return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.SeraLiberado, string.Format("Erro gerando o retorno da emissão offline. {0}", e.Message));
            }
        }
    }
}
