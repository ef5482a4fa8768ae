#region

using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.ObjetosDeValor;
using NotaConsumidor.Dominio.QRCode;

#endregion

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores
{
    internal class ConsolidadorChaveNFCe : IConsolidadorInformacoesNFCe
    {
        #region IConsolidadorInformacoesNFCe Members

        /// <summary>
        /// The access key is derived from these identification fields, so it must run after they
        /// are final; the numeric code and check digit are copied back from the same key. A numeric
        /// code already set (the one of the key stored for a note being rebuilt) is kept, so the
        /// rebuilt note has the same key; otherwise a random one is drawn.
        /// </summary>
        public void Consolidar(TNFev2 nfce)
        {
            TNFeInfNFeIdev2 ide = nfce.infNFe.ide;

            var chaveNfce = ide.cNF > 0
                                ? new ChaveNFCe(ide.cUF, ide.dhEmi,
                                                nfce.infNFe.emit.CNPJ, ide.mod,
                                                ide.serie, ide.nNF, ide.tpEmis, ide.cNF)
                                : new ChaveNFCe(ide.cUF, ide.dhEmi,
                                          nfce.infNFe.emit.CNPJ, ide.mod,
                                          ide.serie, ide.nNF, ide.tpEmis);

            nfce.infNFe.Chave = chaveNfce.Chave;
            nfce.infNFe.ide.cNF = chaveNfce.CodigoNumerico;
            nfce.infNFe.ide.cDV = chaveNfce.DigitoVerificador;
        }

        #endregion
    }
}
