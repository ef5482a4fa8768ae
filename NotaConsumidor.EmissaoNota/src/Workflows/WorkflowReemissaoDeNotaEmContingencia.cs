/*
 * Re-sends an NFC-e that was issued in contingency. ReEmitir consolidates the note, builds a
 * batch, transmits it to SEFAZ and maps the reply to a RetornoReEmissaoNota. If SEFAZ rejects the
 * note as a duplicate with the same access key, the note's status is looked up instead, and
 * ObterRetornoConsulta decides the result from that lookup. Otherwise ObterRetornoEmissao maps the
 * transmission reply. Both mapping methods load the issuer's CSC and the QR-code and
 * consumer-lookup URLs for the note's environment and state, and build a QR code only for
 * authorized or denied notes. Every error result carries a SituacaoReenvio telling the caller
 * whether to try again.
 */
namespace NotaConsumidor.EmissaoNota.Workflows
{
    using System;
    using System.Reflection;
    using ConsultaNota.TransmissaoSefaz;
    using Consolidacao;
    using Dominio.EstruturaParaXml.TNFe;
    using Dominio.Impressao;
    using Dominio.ObjetosDeValor;
    using Dominio.Xml;
    using log4net;
    using PontoDeVenda.Dominio.EmissaoNFCe;
    using TransmissaoSefaz;

    internal class WorkflowReemissaoDeNotaEmContingencia
    {
        private readonly ITransmissorConsultaNotaSefaz transmissorConsultaNota;
        private readonly ITransmissorNotaParaSefaz      transmissorNotaParaSefaz;
        private readonly IProvedorDadosEmissorNota      provedorDadosEmissor;
        private readonly GeradorLoteNFCe                geradorLoteNFCe;
        private readonly ConsolidadorNFCeFactory        consolidadorFactory;
        private readonly Dominio.QRCode.IGeradorQRCodeNFCe geradorQRCodeNFCe;
        private readonly GeradorXmlProcNFe              geradorXmlProcNFe;
        /// <summary>
        /// Field initializers run inside the constructor, so DeclaringType is this class and the
        /// logger is named after it.
        /// </summary>
        private readonly ILog                           logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public WorkflowReemissaoDeNotaEmContingencia(ITransmissorConsultaNotaSefaz transmissorConsultaNota, 
                                                     ITransmissorNotaParaSefaz transmissorNotaParaSefaz,
                                                     IProvedorDadosEmissorNota provedorDadosEmissor,
                                                     GeradorLoteNFCe geradorLoteNFCe,
                                                     Dominio.QRCode.IGeradorQRCodeNFCe geradorQRCodeNFCe)
        {
            this.transmissorConsultaNota = transmissorConsultaNota;
            this.transmissorNotaParaSefaz = transmissorNotaParaSefaz;            
            this.provedorDadosEmissor = provedorDadosEmissor;
            this.geradorLoteNFCe = geradorLoteNFCe;
            // The consolidator factory and the procNFe generator are created here, not injected,
            // so they cannot be swapped through the constructor.
            consolidadorFactory = new ConsolidadorNFCeFactory();
            this.geradorQRCodeNFCe = geradorQRCodeNFCe;
            this.geradorXmlProcNFe = new GeradorXmlProcNFe(new Belririx.Core.Dominio.Servicos.Xml.Serializador());
        }

        public RetornoReEmissaoNota ReEmitir(TNFev2 nfce)
        {
            // Consolidation changes nfce before the batch is built from it, so this step must come
            // first. A failure here is marked as worth resending.
            var consolidador = consolidadorFactory.Obter();
            var dadosConsolidados = consolidador.Consolidar(nfce);
            if (dadosConsolidados.OcorreuErro)
                return RetornoReEmissaoNota.Erro(dadosConsolidados.Descricao, SituacaoReenvio.DeveReenviar);

            var loteParaTransmissao = geradorLoteNFCe.ObterLoteParaNFCe(nfce);
            // A batch that cannot be built is the only early failure marked NaoDeveReenviar.
            // Consolidation and transmission failures ask for a resend.
            if (loteParaTransmissao.OcorreuErro)
                return RetornoReEmissaoNota.Erro(loteParaTransmissao.Descricao, SituacaoReenvio.NaoDeveReenviar);

            // Exceptions from this call, from the consolidation and batch steps above, and from
            // the status lookup below are not caught in this class and reach the caller.
            var retornoTransmissao = transmissorNotaParaSefaz.Transmitir(loteParaTransmissao.XmlDeLote);
            if (retornoTransmissao.OcorreuErro)
                return RetornoReEmissaoNota.Erro(retornoTransmissao.Descricao, SituacaoReenvio.DeveReenviar);
            
            // On a same-key duplicate rejection the rejection itself is not reported. Instead the
            // note's status is queried by access key and environment, and that answer decides the
            // result.
            if (retornoTransmissao.FoiRejeitadoMesmaChaveAcesso)
            {
                var dadosConsultaNota = new ConsultaNota.ObjetosDeValor.DadosConsultaNota(nfce.infNFe.Chave, nfce.TipoAmbiente);
                var retornoConsultaNota = transmissorConsultaNota.Transmitir(dadosConsultaNota);

                return ObterRetornoConsulta(nfce, loteParaTransmissao.XmlDeLote, retornoConsultaNota);
            }
            
            return ObterRetornoEmissao(nfce, retornoTransmissao);
        }

        /// <summary>
        /// Maps a status lookup made after a same-key duplicate rejection. An authorized note whose
        /// key parts do not match the sent batch becomes RejeitadoDiferencaChaveAcesso. Matching
        /// authorized notes, and denied notes, get a procNFe built from the lookup's protNFe and a
        /// QR code. Rejections and unknown replies become a resendable Erro.
        /// </summary>
        private RetornoReEmissaoNota ObterRetornoConsulta(TNFev2 nfce, EmissaoNota.TransmissaoSefaz.ObjetosDeValor.XmlDeLote xmlDeLote, ConsultaNota.TransmissaoSefaz.RetornoEnvioConsultaSituacaoNota retorno)
        {
            try
            {
                // Issuer data and URLs are fetched before the status is inspected, so a failure
                // here yields a resendable Erro even for a reply that would otherwise have been a
                // rejection.
                var dadosEmissor = provedorDadosEmissor.ObterDadosEmissor();
                var tokenImpressao = new TokenImpressao(dadosEmissor.IdCsc, dadosEmissor.Csc);
                var urlQRCode = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlQRCode(nfce.TipoAmbiente, nfce.Estado);
                var urlConsultaConsumidor = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlConsultaConsumidor(nfce.TipoAmbiente, nfce.Estado);
                                
                if (retorno.FoiAutorizado)
                {
                    // The lookup can report an authorized note that does not match the batch just
                    // sent. In that case the number is treated as already used by another NFC-e.
                    if (!DocumentosSaoIguais(xmlDeLote, retorno))
                    {
                        logger.Info("Nota rejeitada por duplicidade com mesma chave e conteúdo diferente");
                        
                        return RetornoReEmissaoNota.RejeitadoDiferencaChaveAcesso("Esta numeração já foi utilizada em outra NFC-e");
                    }
                    
                    // The lookup returns only the protocol, so the procNFe is assembled here from
                    // nfce and that protocol. The transmission path instead reuses the reply's
                    // XmlProcNFe.
                    var xmlProcNFe = geradorXmlProcNFe.Gerar(nfce, retorno.XmlProtNFe);
                    // DigVal comes from the lookup reply and goes into the QR code together with
                    // the CSC token and its id.
                    var urlQRCodeCompleta = geradorQRCodeNFCe.Gerar(urlQRCode, tokenImpressao.Token, tokenImpressao.IdToken, nfce, retorno.DigVal);

                    return RetornoReEmissaoNota.Autorizado(retorno.Chave, retorno.Motivo, retorno.Protocolo, retorno.DataAutorizacao, nfce.ValorTotalDosTributos, 
                                                            urlQRCodeCompleta, urlConsultaConsumidor, xmlProcNFe);
                }
                
                if (retorno.FoiDenegado)
                {
                    var xmlProcNFe = geradorXmlProcNFe.Gerar(nfce, retorno.XmlProtNFe);
                    var urlQRCodeCompleta = geradorQRCodeNFCe.Gerar(urlQRCode, tokenImpressao.Token, tokenImpressao.IdToken, nfce, retorno.DigVal);

                    return RetornoReEmissaoNota.Denegado(retorno.Chave, retorno.Motivo, retorno.Protocolo, retorno.DataAutorizacao, nfce.ValorTotalDosTributos,
                                                            urlQRCodeCompleta, urlConsultaConsumidor, xmlProcNFe);
                }

                // A rejection found by lookup is reported as a resendable Erro, not as Rejeitado
                // as in the transmission path.
                if (retorno.FoiRejeitada)
                {
                    return RetornoReEmissaoNota.Erro(retorno.Motivo, SituacaoReenvio.DeveReenviar);
                }
                
                return RetornoReEmissaoNota.Erro("Retorno da transmissão não foi reconhecido", SituacaoReenvio.DeveReenviar);
            }
            catch (Exception ex)
            {
                // The whole exception, stack trace included, is formatted into the log. The
                // returned message carries only ex.Message.
                logger.ErrorFormat("Erro ao gerar retorno para a emissão. {0}", ex);
                return RetornoReEmissaoNota.Erro(string.Format("Erro gerando o retorno. {0}", ex.Message), SituacaoReenvio.DeveReenviar);
            }
        }

        /// <summary>
        /// Despite its name, this compares only the model, series and number parsed from the two
        /// access keys and ignores any other part. Two keys that agree on those three parts count
        /// as the same document even if the rest of the keys differs.
        /// </summary>
        private bool DocumentosSaoIguais(EmissaoNota.TransmissaoSefaz.ObjetosDeValor.XmlDeLote xmlDeLote, ConsultaNota.TransmissaoSefaz.RetornoEnvioConsultaSituacaoNota retorno)
        {
            var chaveParaEmitir = new ChaveNFCe(xmlDeLote.Nota.infNFe.Chave);
            var chaveDeRetorno = new ChaveNFCe(retorno.Chave);

            return chaveParaEmitir.Modelo == chaveDeRetorno.Modelo &&
                   chaveParaEmitir.Serie == chaveDeRetorno.Serie &&
                   chaveParaEmitir.Numero == chaveDeRetorno.Numero;
        }

        /// <summary>
        /// Maps a direct transmission reply. The flags are checked in a fixed order: authorized,
        /// denied, same-key-different-content rejection, SEFAZ problems, then plain rejection. If
        /// more than one flag holds, the first one checked wins. Anything else, or any exception
        /// inside, becomes a resendable Erro.
        /// </summary>
        private RetornoReEmissaoNota ObterRetornoEmissao(TNFev2 nfce, RetornoEnvioNFCe retorno)
        {
            try
            {
                logger.DebugFormat("Tratando o retorno da transmissão: {0}", retorno);

                var dadosEmissor = provedorDadosEmissor.ObterDadosEmissor();
                var tokenImpressao = new TokenImpressao(dadosEmissor.IdCsc, dadosEmissor.Csc);
                var urlQRCode = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlQRCode(nfce.TipoAmbiente, nfce.Estado);
                var urlConsultaConsumidor = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlConsultaConsumidor(nfce.TipoAmbiente, nfce.Estado);


                if (retorno.FoiAutorizado)
                {
                    var qrCode = geradorQRCodeNFCe.Gerar(urlQRCode, tokenImpressao.Token, tokenImpressao.IdToken, nfce, retorno.DigVal);
                    // Here the procNFe XML comes ready from the transmission reply, and the
                    // reply's Descricao is used as the reason.
                    return RetornoReEmissaoNota.Autorizado(retorno.Chave, retorno.Descricao, retorno.Protocolo, retorno.DataAutorizacao, nfce.ValorTotalDosTributos, 
                                                            qrCode, urlConsultaConsumidor, retorno.XmlProcNFe);
                }
                if (retorno.FoiDenegado)
                {
                    var qrCode = geradorQRCodeNFCe.Gerar(urlQRCode, tokenImpressao.Token, tokenImpressao.IdToken, nfce, retorno.DigVal);
                    return RetornoReEmissaoNota.Denegado(retorno.Chave, retorno.Descricao, retorno.Protocolo, retorno.DataAutorizacao, nfce.ValorTotalDosTributos,
                                                            qrCode, urlConsultaConsumidor, retorno.XmlProcNFe);
                }
                
                // These checks come before FoiRejeitado so these specific rejection kinds get
                // their own result types instead of the generic Rejeitado.
                if (retorno.FoiRejeitadoDiferencaChaveAcesso)
                {
                    return RetornoReEmissaoNota.RejeitadoDiferencaChaveAcesso(retorno.Descricao);
                }

                if (retorno.SefazEstaComProblemas)
                {
                    return RetornoReEmissaoNota.RejeitadoSefazComProblemas(retorno.Descricao);
                }

                if (retorno.FoiRejeitado)
                {
                    return RetornoReEmissaoNota.Rejeitado(retorno.Descricao);
                }

                return RetornoReEmissaoNota.Erro("Retorno da transmissão não foi reconhecido", SituacaoReenvio.DeveReenviar);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro ao gerar retorno para a emissão. {0}", ex);
                return RetornoReEmissaoNota.Erro(string.Format("Erro gerando o retorno. {0}", ex.Message), SituacaoReenvio.DeveReenviar);
            }            
        }
    }
}
