/*
 * Appends the short version of the executing assembly to the note's application version field
 * (verProc), so the note records the software that consolidated it.
 */
using System;
using System.Reflection;
using Belririx.Core._4._0.Extensions;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.QRCode;

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores
{
    internal class ConsolidadorVersaoAplicativo :IConsolidadorInformacoesNFCe
    {
        private readonly AssemblyName versaoAplicativo;

        public ConsolidadorVersaoAplicativo()
        {
            versaoAplicativo = Assembly.GetExecutingAssembly().GetName();
        }

        public void Consolidar(TNFev2 nfce)
        {
            // A non-empty verProc that already contains "N:" already carries this version, so the
            // method returns without touching it.
            if (nfce.infNFe.ide.verProc.HasValue() && nfce.infNFe.ide.verProc.Contains("N:")) return;

            // For example, an empty verProc becomes just the short version, while "PDV 1.0"
            // becomes "PDV 1.0 N:" followed by the short version.
            nfce.infNFe.ide.verProc += nfce.infNFe.ide.verProc.HasValue() ? string.Format(" N:{0}", versaoAplicativo.VersaoCurta()) : versaoAplicativo.VersaoCurta();
        }
    }
}
