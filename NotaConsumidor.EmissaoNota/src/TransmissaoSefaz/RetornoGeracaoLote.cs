/*
 * Carries the outcome of building a submission batch: either the XmlDeLote to transmit or an error
 * description. The two static factory methods fill it through the private setters, which their
 * object initializers can reach from inside the class.
 */
using NotaConsumidor.Dominio.Erros;
using System.Xml.Serialization;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz.ObjetosDeValor;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    class RetornoGeracaoLote
    {
        #region Atributos
        private XmlDeLote _xmlDeLote;
        private bool _ocorreuErro;
        private string _descricao;
        #endregion

        #region Propriedades
        public XmlDeLote XmlDeLote { get { return _xmlDeLote; } private set { _xmlDeLote = value; } }
        public bool OcorreuErro { get { return _ocorreuErro; } private set { _ocorreuErro = value; } }
        public string Descricao { get { return _descricao; } private set { _descricao = value; } }
        #endregion

        #region Métodos


        /// <summary>
        /// Success leaves Descricao null, so OcorreuErro, not the description, tells the two cases
        /// apart.
        /// </summary>
        public static RetornoGeracaoLote GeradoComSucesso(XmlDeLote xmlDeLote)
        {
            return new RetornoGeracaoLote()
                       {
                           XmlDeLote = xmlDeLote,
                           OcorreuErro = false
                       };
        }

        /// <summary>
        /// Failure leaves XmlDeLote null and stores the reason in Descricao.
        /// </summary>
        public static RetornoGeracaoLote ErroNaGeracaoXml(string motivo)
        {
            return new RetornoGeracaoLote()
            {
                XmlDeLote = null,
                OcorreuErro = true,
                Descricao = motivo
            };
        }

        #endregion
    }
}
