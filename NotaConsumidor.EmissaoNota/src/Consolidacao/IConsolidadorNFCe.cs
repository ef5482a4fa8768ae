/*
 * Contract for consolidating a whole NFC-e and reporting the outcome as a RetornoConsolidacao.
 */
namespace NotaConsumidor.EmissaoNota.Consolidacao
{
    using Dominio.EstruturaParaXml.TNFe;
    
    internal interface IConsolidadorNFCe
    {
        RetornoConsolidacao Consolidar(TNFev2 nfce);
    }
}
