using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor;

namespace NotaConsumidor.CancelamentoNota.TransmissaoSefaz.ObjetosDeValor
{
    /// <summary>
    /// Lote de eventos (envEvento). O evento vai assinado, por isso o xml do lote recebe o evento
    /// já assinado e não é gerado a partir desta classe.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [XmlRoot("envEvento", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TEnvEvento
    {
        public TEnvEvento()
        {
        }

        public TEnvEvento(string versao, string idLote)
        {
            this.versao = versao;
            this.idLote = idLote;
        }

        public string idLote { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    /// <summary>
    /// Retorno do lote de eventos (retEnvEvento), com um retEvento por evento enviado.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    [XmlRoot("retEnvEvento", Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class TRetEnvEvento
    {
        public string idLote { get; set; }

        public int tpAmb { get; set; }

        public string verAplic { get; set; }

        public int cOrgao { get; set; }

        public string cStat { get; set; }

        public string xMotivo { get; set; }

        [XmlElement("retEvento")]
        public TRetEvento[] retEvento { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }
}
