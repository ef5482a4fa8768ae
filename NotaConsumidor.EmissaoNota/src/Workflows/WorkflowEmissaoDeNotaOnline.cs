/*
 * Issues a consumer invoice online. The note is consolidated, wrapped in a lot and sent to SEFAZ,
 * and the response becomes a RetornoEmissaoNota stating whether it was authorized, denied or
 * failed and whether its number may be reused. When the send is rejected because the access key
 * already exists, the note's situation is queried instead. The queried digest value is then
 * compared with the one in the sent lot, which tells this same note apart from a different note
 * holding the key. Both result builders fetch issuer CSC data and state URLs first and build the
 * QR code from the returned digest value. They turn any exception into an error that keeps the
 * number as Utilizado.
 */
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using NotaConsumidor.ConsultaNota.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.Impressao;
using NotaConsumidor.Dominio.QRCode;
using NotaConsumidor.Dominio.Xml;
using NotaConsumidor.EmissaoNota.Consolidacao;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz;
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace NotaConsumidor.EmissaoNota.Workflows
{
    internal class WorkflowEmissaoDeNotaOnline
    {
        private readonly ITransmissorConsultaNotaSefaz transmissorConsultaNota;
        private readonly ITransmissorNotaParaSefaz transmissorNota;
        private readonly IProvedorDadosEmissorNota provedorDadosEmissor;
        private readonly GeradorLoteNFCe geradorLoteNFCe;
        private readonly ConsolidadorNFCeFactory consolidadorFactory;
        private readonly IGeradorQRCodeNFCe geradorQRCodeNFCe;
        private readonly GeradorXmlProcNFe geradorXmlProcNFe;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public WorkflowEmissaoDeNotaOnline(ITransmissorConsultaNotaSefaz transmissorConsultaNota
                                        , ITransmissorNotaParaSefaz transmissorNota
                                        , IProvedorDadosEmissorNota provedorDadosEmissor
                                        , GeradorLoteNFCe geradorLoteNFCe
                                        , IGeradorQRCodeNFCe geradorQRCodeNFCe)
        {
            this.transmissorConsultaNota = transmissorConsultaNota;
            this.transmissorNota = transmissorNota;
            this.provedorDadosEmissor = provedorDadosEmissor;
            this.geradorLoteNFCe = geradorLoteNFCe;
            consolidadorFactory = new ConsolidadorNFCeFactory();
            this.geradorQRCodeNFCe = geradorQRCodeNFCe;
            geradorXmlProcNFe = new GeradorXmlProcNFe(new Serializador());
        }

        /// <summary>
        /// Failures before transmission release the number. After transmission, the destination
        /// comes from the transmitter's result or from the builders below.
        /// </summary>
        public RetornoEmissaoNota Emitir(TNFev2 nfce)
        {
            // Consolidation runs before the lot is built; an error here means nothing was sent, so
            // the number is marked SeraLiberado.
            var consolidador = consolidadorFactory.Obter();
            var retornoConsolidacao = consolidador.Consolidar(nfce);
            if( retornoConsolidacao.OcorreuErro ) return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.SeraLiberado, retornoConsolidacao.Descricao );

            // The lot keeps the digest value of the note as sent (DigValNota), which the
            // duplicate-key path later compares with SEFAZ's copy.
            var retornoLote = geradorLoteNFCe.ObterLoteParaNFCe(nfce);
            if( retornoLote.OcorreuErro) return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.SeraLiberado, retornoLote.Descricao);

            var retornoEnvio = transmissorNota.Transmitir(retornoLote.XmlDeLote);
            // A transmission error carries its own DestinoNumeracao, so whether the number is
            // released depends on the transmitter.
            if (retornoEnvio.OcorreuErro) return RetornoEmissaoNota.Erro( retornoEnvio.DestinoNumeracao, retornoEnvio.Descricao);

            // A duplicate key may belong to this same note from an earlier attempt, so the note's
            // current situation is queried by key and environment instead of being treated as a
            // failure.
            if (retornoEnvio.FoiRejeitadoMesmaChaveAcesso)
            {
                var consulta = new DadosConsultaNota(nfce.infNFe.Chave, nfce.TipoAmbiente);
                var retornoConsulta = transmissorConsultaNota.Transmitir(consulta);
                return ObterRetornoEmissao( nfce, retornoLote.XmlDeLote, retornoConsulta );
            }

           	// Normal path: the send response itself says whether the note was authorized, denied
           	// or rejected.
           	return ObterRetornoEmissao( nfce, retornoEnvio);
        }

        /// <summary>
        /// Builds the result from a situation query made after a duplicate-key rejection, using the
        /// sent lot to confirm that the note on record is the one just sent.
        /// </summary>
        private RetornoEmissaoNota ObterRetornoEmissao(TNFev2 nfce, TransmissaoSefaz.ObjetosDeValor.XmlDeLote xmlDeLote, RetornoEnvioConsultaSituacaoNota retorno)
        {
            try
            {
                // These lookups run before any outcome check, so their exceptions are handled by
                // the catch below even for rejected notes.
                var dadosEmissor = provedorDadosEmissor.ObterDadosEmissor();
                var token = new TokenImpressao(dadosEmissor.IdCsc, dadosEmissor.Csc);
                var urlConsultaQrCode = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlQRCode(nfce.TipoAmbiente, nfce.Estado);
                var urlConsultaNota = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlConsultaConsumidor(nfce.TipoAmbiente, nfce.Estado);

                if (retorno.FoiAutorizado)
                {
                    // Example: if the query returns digest X but this lot carries digest Y, a
                    // different note holds this key; the result is an error with the number kept
                    // as Utilizado, so it is not offered for reuse.
                    if (retorno.DigVal != xmlDeLote.DigValNota)
                    {
                        logger.Info( "Nota rejeitada por duplicidade com mesma chave e conteúdo diferente");
                        return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.Utilizado, "Esta numeração já foi utilizada em outra NFC-e");
                    }
                    // The query result supplies the protocol XML, and the processed note XML is
                    // assembled here from it and the local note; the direct send path receives
                    // that XML ready-made.
                    var xmlProcNFe = geradorXmlProcNFe.Gerar(nfce, retorno.XmlProtNFe);
                    var qrCode = geradorQRCodeNFCe.Gerar(urlConsultaQrCode, token.Token, token.IdToken, nfce, retorno.DigVal);

                    return RetornoEmissaoNota.Autorizado(retorno.Chave,
                                                       retorno.Motivo,
                                                       retorno.Protocolo,
                                                       retorno.DataAutorizacao,
                                                       nfce.ValorTotalDosTributos,
                                                       qrCode,
                                                       urlConsultaNota,
                                                       xmlProcNFe,
                                                       retorno.MensagemFinal);
                }


                // Denied notes skip the digest comparison and are reported with the assembled XML
                // and QR code.
                if (retorno.FoiDenegado)
                {
                    var xmlProcNFe = geradorXmlProcNFe.Gerar(nfce, retorno.XmlProtNFe);
                    var qrCode = geradorQRCodeNFCe.Gerar(urlConsultaQrCode, token.Token, token.IdToken, nfce, retorno.DigVal);

                	return RetornoEmissaoNota.Denegado(retorno.Chave,
                                                       retorno.Motivo,
                                                       retorno.Protocolo,
                                                       retorno.DataAutorizacao,
                                                       nfce.ValorTotalDosTributos,
                                                       qrCode,
                                                       urlConsultaNota,
                                                       xmlProcNFe);
                }

            	// From here on every outcome, rejection and unrecognized responses alike, keeps
            	// the number as Utilizado.
            	if (retorno.FoiRejeitada)
            	{
            		return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.Utilizado, retorno.Motivo);
            	}

            	return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.Utilizado, "Retorno da transmissão não foi reconhecido");
            }
            catch (System.Exception e)
            {
                logger.ErrorFormat("Erro ao gerar retorno para a emissão. {0}", e);
                // Unlike the offline workflow, an exception while building this result keeps the
                // number as Utilizado.
                return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.Utilizado, string.Format("Erro gerando o retorno. {0}", e.Message));
            }
        }

        /// <summary>
        /// Builds the result straight from the send response, whose XmlProcNFe is already complete,
        /// so no XML is assembled here.
        /// </summary>
        private RetornoEmissaoNota ObterRetornoEmissao( TNFev2 nfce, RetornoEnvioNFCe retorno)
        {
            try
            {
                logger.DebugFormat( "Tratando o retorno da transmissão: {0}", retorno);
            	var dadosEmissor = provedorDadosEmissor.ObterDadosEmissor();
                var token = new TokenImpressao(dadosEmissor.IdCsc, dadosEmissor.Csc);
                var urlConsultaQrCode = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlQRCode(nfce.TipoAmbiente, nfce.Estado);
                var urlConsultaNota = ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlConsultaConsumidor(nfce.TipoAmbiente, nfce.Estado);
                
                // Authorized and denied results both build the QR code from the response's digest
                // value; only the authorized one passes MensagemFinal on.
                if (retorno.FoiAutorizado)
                {
                    var qrCode = geradorQRCodeNFCe.Gerar(urlConsultaQrCode, token.Token, token.IdToken, nfce, retorno.DigVal);
                    return RetornoEmissaoNota.Autorizado(retorno.Chave,
                                                       retorno.Descricao,
                                                       retorno.Protocolo,
                                                       retorno.DataAutorizacao,
                                                       nfce.ValorTotalDosTributos,
                                                       qrCode,
                                                       urlConsultaNota,
                                                       retorno.XmlProcNFe,
                                                       retorno.MensagemFinal);


                }

                if (retorno.FoiDenegado)
                {
                    var qrCode = geradorQRCodeNFCe.Gerar(urlConsultaQrCode, token.Token, token.IdToken, nfce, retorno.DigVal);

                	return RetornoEmissaoNota.Denegado(retorno.Chave,
                                                       retorno.Descricao,
                                                       retorno.Protocolo,
                                                       retorno.DataAutorizacao,
                                                       nfce.ValorTotalDosTributos,
                                                       qrCode,
                                                       urlConsultaNota,
                                                       retorno.XmlProcNFe);
                }

            	// Rejection and SEFAZ trouble pass the response's own DestinoNumeracao through, so
            	// the transmitter decides whether the number is released.
            	if (retorno.FoiRejeitado || retorno.SefazEstaComProblemas)
            	{
            		return RetornoEmissaoNota.Erro(retorno.DestinoNumeracao, retorno.Descricao );
            	}

            	// Any other response is reported as an error with the number kept as Utilizado.
            	return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.Utilizado, "Retorno da transmissão não foi reconhecido");
            }
            catch (System.Exception e)
            {
                logger.ErrorFormat("Erro ao gerar retorno para a emissão. {0}", e);
                // As in the query-based builder, an exception keeps the number used, and only
                // e.Message reaches the result while the log gets the full exception.
                return RetornoEmissaoNota.Erro(Dominio.ControleNumeracao.DestinoNumeracao.Utilizado, string.Format("Erro gerando o retorno. {0}", e.Message));
            }
        }
    }
}
