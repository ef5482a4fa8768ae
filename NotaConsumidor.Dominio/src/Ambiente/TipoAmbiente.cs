/*
 * Emission environments; XmlEnum makes XmlSerializer write each as its digit, e.g. Homologacao as
 * "2".
 */
using System.Xml.Serialization;

namespace NotaConsumidor.Dominio.Ambiente {
    public enum TipoAmbiente 
    {
        [XmlEnum("1")]
        Producao = 1,
        [XmlEnum("2")]
        Homologacao = 2,
        [XmlEnum("3")]
        Teste = 3
    }
}
