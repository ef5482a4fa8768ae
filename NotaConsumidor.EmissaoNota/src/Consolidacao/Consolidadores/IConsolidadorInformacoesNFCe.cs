/*
 * Contract for one step that completes part of an NFC-e in place, returning nothing.
 */
namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores
{
    using Dominio.EstruturaParaXml.TNFe;

    internal interface IConsolidadorInformacoesNFCe
    {
        void Consolidar(TNFev2 nfce);
    }
}
