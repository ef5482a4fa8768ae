/*
 * Produces an NFC-e result without contacting Sefaz. The note is serialized to XML in the NF-e
 * namespace, a digest value is computed over its infNFe part, and the note, XML and digest are
 * packed into a RetornoEmissaoOffLine. Exceptions raised along the way are logged and returned as
 * an error-status result instead of escaping.
 */
using System;
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.EmissaoNota.Workflows;
using Varejo.Core.Estatisticas;

namespace NotaConsumidor.EmissaoNota.ContingenciaOffLine
{
    class EmissorNFCeOffLine
    {
        #region Atributos
        private readonly ISerializador serializador;
        private readonly ICalculadorDigestValue calculadorDigestValue;
        private readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Construtor
        public EmissorNFCeOffLine(ISerializador serializador, ICalculadorDigestValue calculadorDigestValue)
        {
            this.serializador = serializador;
            this.calculadorDigestValue = calculadorDigestValue;
        }
        #endregion

        #region Métodos
        public RetornoEmissaoOffLine Emitir(TNFev2 nfce)
        {

            try
            {
                var xmlNFCe = serializador.SerializarXml(nfce, "http://www.portalfiscal.inf.br/nfe");

                // Calcular works on the serialized document rather than on nfce, so the digest
                // describes exactly the XML stored in the result.
                var digestValue = calculadorDigestValue.Calcular(xmlNFCe, nfce.infNFe.Id, "infNFe", "http://www.portalfiscal.inf.br/nfe");

                var emissaoOffLine = new RetornoEmissaoOffLine(nfce, xmlNFCe, digestValue);

                return emissaoOffLine;
            }
            catch (NotaConsumidor.Dominio.Erros.NotaDoConsumidorException ex)
            {
                // This also catches the exception thrown by RetornoEmissaoOffLine's constructor
                // when it cannot fill its fields; the result carries only the Erro status and the
                // message.
                logger.ErrorFormat("Erro realizando transmissão da nota {0} para a Sefaz. {1}", nfce, ex);
                return new RetornoEmissaoOffLine(ex);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro inesperado ao transmitir da nota {0} para a Sefaz. {1}", nfce, ex);
                // Any other exception is wrapped first, so its full text becomes the Motivo of the
                // error result.
                return new RetornoEmissaoOffLine(ErroDeEmissao.ErroInesperadoAoEmitirNotaOffLine(ex));
            }
        }
        #endregion
    }
}
