/*
 * Holds the outcome of an offline NFC-e emission. The first constructor records a success with
 * status Emitido, the note's access key, the digest value, the serialized XML and the current
 * local time, then increments a contingency counter keyed by the note's environment. The second
 * constructor records only the Erro status and the exception message, which leaves key, digest,
 * date and XML null.
 */
using System;
using System.Reflection;
using System.Xml;
using log4net;
using NotaConsumidor.Dominio.Erros;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.EmissaoNota.Workflows;
using Varejo.Core.Estatisticas;

namespace NotaConsumidor.EmissaoNota.ContingenciaOffLine
{

    internal class RetornoEmissaoOffLine
    {
        #region Atributos
        
        private StatusEmissaoOffLine _status;
        private string _motivo;
        private string _chave;
        private string _digVal;
        private string _dataAutorizacao;
        private XmlDocument _xmlProcNfe;

        private readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        public RetornoEmissaoOffLine(TNFev2 nfce, XmlDocument xmlNFCe, string digestValue)
        {
            try
            {
                Status = StatusEmissaoOffLine.Emitido;
                Motivo = "Emitido OFF-Line";
                Chave = nfce.infNFe.Chave;
                DigVal = digestValue;
                // Local time with its UTC offset; at 2:05:09 p.m. in a UTC-3 zone the time part
                // reads T14:05:09-03:00.
                DataAutorizacao = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
                XmlProcNFe = xmlNFCe;
                // Counted after every field is set; if counting throws, the catch below still
                // turns that into a response-building error.
                VarejoGratuitoMetricas.Contar(nfce.TipoAmbiente.ToString(), "Emissao.Nota.Contingencia");
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro ao montar resposta da emissão OffLine. {0}", ex);
                // The rethrown exception is a NotaDoConsumidorException, which the offline
                // emitter's first catch turns into an Erro-status result.
                throw ErroDeEmissao.ErroAoMontarRespostaDaEmissaoOffline(ex);
            }
        }

        public RetornoEmissaoOffLine(NotaDoConsumidorException ex)
        {
            Status = StatusEmissaoOffLine.Erro;
            Motivo = ex.Message;
        }


        #region Propriedades
        internal StatusEmissaoOffLine Status { get { return _status; } set { _status = value; } }
        /// <summary>
        /// FoiAutorizado and OcorreuErro are read from Status each time, so a later change to
        /// Status changes both flags.
        /// </summary>
        public bool FoiAutorizado { get { return Status == StatusEmissaoOffLine.Emitido; } }
        public bool OcorreuErro { get { return Status == StatusEmissaoOffLine.Erro; } }
        public string Motivo { get { return _motivo; } set { _motivo = value; } }
        public string Chave { get { return _chave; } set { _chave = value; } }
        public string DigVal { get { return _digVal; } set { _digVal = value; } }
        public string DataAutorizacao { get { return _dataAutorizacao; } set { _dataAutorizacao = value; } }
        public XmlDocument XmlProcNFe { get { return _xmlProcNfe; } set { _xmlProcNfe = value; } }
        #endregion
    }
}
