/*
 * Gives the tax calculation a narrow view of one receipt item. It reads the NCM, EXTIPI, service
 * code, total value and ICMS origin, and writes back the total tax and the additional-information
 * text.
 */
#region

using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;

#endregion

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos.Proxy
{
    /// <summary>
    /// Wraps one item of the receipt for the tax calculation; reads tolerate absent groups and
    /// writes go straight to the item.
    /// </summary>
    internal class TNFeDetv2ParaCalculoTributoProxy
    {
        private readonly TNFeInfNFeDetv2 det;

        public TNFeDetv2ParaCalculoTributoProxy(TNFeInfNFeDetv2 det)
        {
            this.det = det;
        }

        public string NCM
        {
            // prod is read without a null check, so the item must carry its product group.
            get { return det.prod.NCM; }
        }

        public string EXTIPI
        {
            get { return det.prod.EXTIPI; }
        }

        public string CodListaServico
        {
            get { return det.imposto != null && det.imposto.ISSQN != null ? det.imposto.ISSQN.cListServ : null; }
        }

        public decimal ValorProduco
        {
            get { return det.prod.ValorTotalIncluindoDespesas; }
        }

        public decimal? ValorTributos
        {
            get { return det.imposto != null ? det.imposto.vTotTrib : null; }
            set
            {
                // An item without imposto gets an empty group first, so assigning even null
                // creates that group.
                det.imposto = det.imposto ?? new TNFeInfNFeDetImpostov2();
                det.imposto.vTotTrib = value;
            }
        }

        public string InformacoesAdicionais
        {
            get { return det.infAdProd; }
            set { det.infAdProd = value; }
        }

        public int? Orig
        {
            // Returns null when either imposto or its ICMS group is absent.
            get { return det.imposto != null && det.imposto.ICMS != null ? det.imposto.ICMS.orig : null; }
        }
    }
}
