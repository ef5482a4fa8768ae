/*
 * Holds the results of one lot generation together: the lot object, its XML, the note and the
 * note's signed XML, all set once by the constructor.
 */
using Belririx.Core._4._0.Extensions.Xml;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using System.Xml;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz.ObjetosDeValor
{
    internal class XmlDeLote
    {
        private TEnviNFe lote;
        private XmlDocument xmlDoLote;
        private TNFev2 nota;
        private XmlDocument xmlDaNota;

        public XmlDeLote(TEnviNFe lote, XmlDocument xmlLote, TNFev2 nfeDoLote, XmlDocument xmlDaNFeDoLote)
        {
            Lote = lote;
            XmlDoLote = xmlLote;
            Nota = nfeDoLote;
            XmlDaNota = xmlDaNFeDoLote;
        }

        public TEnviNFe Lote
        {
            get { return lote; }
            private set { lote = value; }
        }

        public XmlDocument XmlDoLote
        {
            get { return xmlDoLote; }
            private set { xmlDoLote = value; }
        }

        public TNFev2 Nota
        {
            get { return nota; }
            private set { nota = value; }
        }

        public XmlDocument XmlDaNota
        {
            get { return xmlDaNota; }
            private set { xmlDaNota = value; }
        }

        /// <summary>
        /// Reads the DigestValue from the signed note XML on every access. Namespaces are stripped
        /// first so that the unqualified XPath matches.
        /// </summary>
        public string DigValNota
        {
            get
            {
                var digVal = this.XmlDaNota
                    .ToXDocumentRemoveNamespace()
                    .ObterValorString("//DigestValue");
                return digVal;
            }
        }
    }
}
