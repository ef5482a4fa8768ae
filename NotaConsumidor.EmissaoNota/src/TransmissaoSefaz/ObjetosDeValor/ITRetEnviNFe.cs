/*
 * Read/write shape of a SEFAZ batch submission reply, with fields named after the NF-e XML tags,
 * plus a separate receipt-info shape holding the receipt number and time. The protocol part is
 * read-only and excluded from XML serialization.
 */
namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz.ObjetosDeValor
{
    using System.Xml.Serialization;

    public interface ITRetEnviNFe
    {
        int      tpAmb          { get; set; }
        string   verAplic       { get; set; }
        string   cStat          { get; set; }
        string   xMotivo        { get; set; }
        int      cUF            { get; set; }
        string   versao         { get; set; }
        string   cMsg           { get; set; }
        string   xMsg           { get; set; }

        [XmlIgnore]
        TProtNFeBase protNFeBase { get; }
    }

    public interface ITRetEnviNFeInfRec
    {
        string nRec { get; set; }
        string tMed { get; set; }
    }
}
