/*
 * Stamps the note with the NFe schema version of the latest configured schema package, overwriting
 * any version set earlier.
 */
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.PacoteXmlSchema;
using NotaConsumidor.Dominio.QRCode;

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores
{
    internal class ConsolidadorVersaoDaNFe : IConsolidadorInformacoesNFCe
    {
        public void Consolidar(TNFev2 nfce)
        {
            nfce.infNFe.versao = ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.NFe;
        }
    }
}
