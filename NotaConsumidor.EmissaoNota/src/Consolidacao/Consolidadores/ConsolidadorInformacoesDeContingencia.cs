/*
 * Fills in the contingency data when the note's emission type marks a contingency, and clears the
 * contingency fields otherwise.
 */
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.QRCode;

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores
{
    internal class ConsolidadorInformacoesDeContingencia :IConsolidadorInformacoesNFCe
    {
        public void Consolidar(TNFev2 nfce)
        {
            // The test relies on the enum's values: every emission type whose value is above
            // EmitindoDiretoNoWebService counts as contingency.
            if (nfce.infNFe.ide.tpEmis > TipoEmissao.EmitindoDiretoNoWebService)
                nfce.ConsolidarDadosContingenciaNFe();
            else
                nfce.LimpaCamposContingencia();
        }
    }
}
