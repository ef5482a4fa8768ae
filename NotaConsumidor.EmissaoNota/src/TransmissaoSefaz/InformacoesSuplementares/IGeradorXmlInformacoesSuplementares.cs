/*
 * Public contract that adds supplementary information to an already signed NFC-e XML document,
 * taking the data from the NFC-e structure.
 */
namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz.InformacoesSuplementares
{
    using System.Xml;
    using Dominio.EstruturaParaXml.TNFe;

    public interface IGeradorXmlInformacoesSuplementares
    {
        void AdicionarInformacoesComplementares(XmlDocument xmlNfeAssinado, TNFev2 nfce);
    }
}
