/*
 * Print format codes; the values jump from 1 to 4 with nothing in between.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe 
{ 
    public enum TipoImpressaoNFCe 
    {
        Danfe = 1,
        DanfeNFCe = 4
    }
}
