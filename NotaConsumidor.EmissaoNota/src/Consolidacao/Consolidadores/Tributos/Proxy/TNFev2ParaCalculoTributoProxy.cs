/*
 * Gives the tax consolidator access to only the note fields it reads and writes. Getters return
 * null when an intermediate group is missing, and the consolidator reads that as "not computed
 * yet". Setters create the total/ICMSTot or infAdic groups when needed, so writing never fails on
 * a note that lacks them.
 */
#region

using System.Collections.Generic;
using System.Linq;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;

#endregion

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos.Proxy
{
    internal class TNFev2ParaCalculoTributoProxy
    {
        private readonly TNFev2 tnfe;

        public TNFev2ParaCalculoTributoProxy(TNFev2 tnfe)
        {
            this.tnfe = tnfe;
        }

        public long CnpjEmitente
        {
            get { return tnfe.infNFe.emit.CNPJ; }
        }

        public string UFEmitente
        {
            get { return tnfe.infNFe.emit.enderEmit.UF; }
        }

        public decimal? ValorTotalTributos
        {
            get
            {
                // Null means either the total group or ICMSTot is missing.
                return tnfe.infNFe.total != null && tnfe.infNFe.total.ICMSTot != null
                           ? tnfe.infNFe.total.ICMSTot.vTotTrib
                           : (decimal?) null;
            }
            set
            {
                // The groups are created outside in, since ICMSTot can only be attached once total
                // exists.
                tnfe.infNFe.total = tnfe.infNFe.total ?? new TNFeInfNFeTotalv2();
                tnfe.infNFe.total.ICMSTot = tnfe.infNFe.total.ICMSTot ?? new TNFeInfNFeTotalICMSTotv2();
                tnfe.infNFe.total.ICMSTot.vTotTrib = value;
            }
        }

        public string InformacoesComplementares
        {
            get
            {
                return tnfe.infNFe.infAdic != null
                           ? tnfe.infNFe.infAdic.infCpl
                           : null;
            }
            set
            {
                tnfe.infNFe.infAdic = tnfe.infNFe.infAdic ?? new TNFeInfNFeInfAdicv2();
                tnfe.infNFe.infAdic.infCpl = value;
            }
        }

        public IEnumerable<TNFeDetv2ParaCalculoTributoProxy> Itens
        {
            // Lazily projects det into a new item wrapper on each enumeration; if det is null,
            // Select throws.
            get { return tnfe.infNFe.det.Select(x => new TNFeDetv2ParaCalculoTributoProxy(x)); }
        }
    }
}
