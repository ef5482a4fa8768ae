/*
 * Computes the approximate taxes (IBPT) for each item and for the whole note, and writes them into
 * the note. It wraps the note in a proxy and loads the rate table for the issuer's CNPJ and state.
 * For each item it finds a rate by service code, or by NCM and EXTIPI, and computes the federal,
 * state and municipal amounts. It then stores the item total and appends a "Trib aprox" text to
 * the item's additional info, and does the same with the note totals and its complementary info.
 * Values that are already set are kept, so a second pass over the same note does not overwrite
 * them.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Belririx.Core._4._0.Extensions;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.QRCode;
using NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos.Proxy;

#endregion

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos
{
    internal class ConsolidadorInformacoesDeTributos : IConsolidadorInformacoesNFCe
    {
        /// <summary>
        /// Matches an optional " - " separator followed by "Trib aprox" and everything after it to
        /// the end of the line, so an earlier tax text is removed before the new one is appended.
        /// </summary>
        private const string RegexRemoverInformacoesTributos = @"( - )?Trib aprox.*";
        private readonly ITabelaIBPTDao tabelaIBPTDao;

        public ConsolidadorInformacoesDeTributos(ITabelaIBPTDao tabelaIBPTDao)
        {
            this.tabelaIBPTDao = tabelaIBPTDao;
        }

        public void Consolidar(TNFev2 nfce)
        {
            Consolidar(new TNFev2ParaCalculoTributoProxy(nfce));
        }

        private void Consolidar(TNFev2ParaCalculoTributoProxy documento)
        {
            IEnumerable<TNFeDetv2ParaCalculoTributoProxy> itens = documento.Itens;
            // The table is fetched once per note and shared by every item.
            var tabela = tabelaIBPTDao.ObterTabelaIBPT(documento.CnpjEmitente, documento.UFEmitente);

            decimal vTotTribFederalNota = 0;
            decimal vTotTribEstadualNota = 0;
            decimal vTotTribMunicipalNota = 0;
            decimal vTotTribNota = 0;

            foreach (TNFeDetv2ParaCalculoTributoProxy itemParaCalculoTributo in itens)
            {
                // When nothing matches, the table returns a zero-rate row instead of null, so the
                // arithmetic below always has rates to use.
                AliquotaNCM aliquota = EhUmServico(itemParaCalculoTributo)
                                           ? tabela.ObterPeloCodigoDeServico(itemParaCalculoTributo.CodListaServico)
                                           : tabela.ObterPeloNCM(
                                               itemParaCalculoTributo.NCM, itemParaCalculoTributo.EXTIPI);

                // Imported goods use the imported federal rate. For example, an item value of
                // 100.00 with a national rate of 13.45 gives 13.45. Each share goes through
                // EmDinheiro per item, so the note totals are sums of the per-item values.
                decimal vTribFederalItem =
                    (itemParaCalculoTributo.ValorProduco * (EhDeImportacao(itemParaCalculoTributo) ? aliquota.ImportadosFederal : aliquota.NacionalFederal) / 100).EmDinheiro();
                decimal vTribEstadualItem = (itemParaCalculoTributo.ValorProduco * aliquota.Estadual / 100).EmDinheiro();
                decimal vTribMunicipalItem = (itemParaCalculoTributo.ValorProduco * aliquota.Municipal / 100).EmDinheiro();
                decimal vTribItem = vTribFederalItem + vTribEstadualItem + vTribMunicipalItem;

                vTotTribFederalNota += vTribFederalItem;
                vTotTribEstadualNota += vTribEstadualItem;
                vTotTribMunicipalNota += vTribMunicipalItem;
                // The note total takes the item's existing ValorTributos when it has one, while
                // the federal, state and municipal totals always add the freshly computed values.
                vTotTribNota += itemParaCalculoTributo.ValorTributos ?? vTribItem;

                // Only items without a stored value get the computed total and the descriptive
                // text, so totals already present are left alone.
                if (!itemParaCalculoTributo.ValorTributos.HasValue)
                {
                    itemParaCalculoTributo.ValorTributos = vTribItem;

                    ConsolidarTributosNasInformacoesComplementaresDoItem(vTribFederalItem, vTribEstadualItem,
                                                                         vTribMunicipalItem, itemParaCalculoTributo);
                }
            }
            // As with items, the note's total and text are written only when no total exists yet.
            if (!documento.ValorTotalTributos.HasValue)
            {
                documento.ValorTotalTributos = vTotTribNota;

                ConsolidarTributosNasInformacoesAdicionaisDaNFe(documento, vTotTribFederalNota, vTotTribEstadualNota,
                                                                vTotTribMunicipalNota);
            }
        }

        /// <summary>
        /// Builds the text without the IBPT source note, because it goes into a single item's
        /// additional info.
        /// </summary>
        private void ConsolidarTributosNasInformacoesComplementaresDoItem(decimal vTotTribFederalNota, decimal vTotTribEstadualNota,decimal vTotTribMunicipalNota, TNFeDetv2ParaCalculoTributoProxy itemParaCalculoTributo)
        {
            string descricaoDosTributos = MontarDescricaoDosTributos(vTotTribFederalNota, vTotTribEstadualNota, vTotTribMunicipalNota, false);

            // All three values are zero, so nothing is written and the existing text is left
            // unchanged.
            if (string.IsNullOrEmpty(descricaoDosTributos)) return;
            
            if (string.IsNullOrEmpty(itemParaCalculoTributo.InformacoesAdicionais))
            {
                // Substring(3) drops the leading " - " separator, since there is no earlier text
                // to separate from; for example " - Trib aprox R$: … Federal" becomes "Trib aprox
                // R$: … Federal".
                itemParaCalculoTributo.InformacoesAdicionais = descricaoDosTributos.Substring(3);
            }
            else
            {
                // Any old tax text is stripped first. If the new text would then make the field
                // longer than 500 characters, the method returns and the field stays without any
                // tax text.
                itemParaCalculoTributo.InformacoesAdicionais = Regex.Replace(itemParaCalculoTributo.InformacoesAdicionais,RegexRemoverInformacoesTributos,string.Empty);
                
                if ((itemParaCalculoTributo.InformacoesAdicionais.Length + descricaoDosTributos.Length > 500)) return;

                itemParaCalculoTributo.InformacoesAdicionais += descricaoDosTributos;
            }
        }

        /// <summary>
        /// Same steps as for an item, but the text includes " FONTE IBPT" and the limit is 4000
        /// characters for the note's complementary info.
        /// </summary>
        private void ConsolidarTributosNasInformacoesAdicionaisDaNFe(TNFev2ParaCalculoTributoProxy documento, decimal vTotTribFederalNota, decimal vTotTribEstadualNota,decimal vTotTribMunicipalNota)
        {
            string descricaoDosTributos = MontarDescricaoDosTributos(vTotTribFederalNota, vTotTribEstadualNota, vTotTribMunicipalNota, true);

            if (string.IsNullOrEmpty(descricaoDosTributos)) return;

            if (string.IsNullOrEmpty(documento.InformacoesComplementares))
            {
                documento.InformacoesComplementares = descricaoDosTributos.Substring(3);
            }
            else
            {
                documento.InformacoesComplementares = Regex.Replace(documento.InformacoesComplementares, RegexRemoverInformacoesTributos, string.Empty);
                
                // When the limit would be exceeded, the method returns after the strip, so the old
                // tax text is gone and no new one is added.
                if ((documento.InformacoesComplementares.Length + descricaoDosTributos.Length > 4000)) return;
                
                documento.InformacoesComplementares += descricaoDosTributos;
            }
        }

        /// <summary>
        /// Each part appears only when its value is above zero. If all three are zero, the result
        /// is an empty string, which callers treat as nothing to write. For example, federal 2 and
        /// municipal 0.5 give " - Trib aprox R$: … Federal, R$: … Municipal", plus " FONTE IBPT"
        /// when incluirFonte is true.
        /// </summary>
        private static string MontarDescricaoDosTributos(decimal vTotTribFederalNota, decimal vTotTribEstadualNota, decimal vTotTribMunicipalNota,
                                                  bool incluirFonte)
        {
            var descricoes = new List<string>();

            if (vTotTribFederalNota > 0)
                descricoes.Add(string.Format("R$: {0} Federal", vTotTribFederalNota.EmReais()));

            if (vTotTribEstadualNota > 0)
                descricoes.Add(string.Format("R$: {0} Estadual", vTotTribEstadualNota.EmReais()));

            if (vTotTribMunicipalNota > 0)
                descricoes.Add(string.Format("R$: {0} Municipal", vTotTribMunicipalNota.EmReais()));

            if (descricoes.Count > 0)
            {
                return " - Trib aprox " + string.Join(", ", descricoes) +
                       (incluirFonte ? " FONTE IBPT" : string.Empty);
            }

            return string.Empty;
        }

        /// <summary>
        /// Origin codes treated as national goods; any other informed origin selects the federal
        /// rate for imported goods.
        /// </summary>
        private static readonly List<int> OrigsProdutoNacional = new List<int> { 0, 3, 4, 5 };

        private static bool EhUmServico(TNFeDetv2ParaCalculoTributoProxy item)
        {
            // An NCM of "99" or "00" marks the item as a service, which is then looked up by its
            // service list code.
            return item.NCM == "99" || item.NCM == "00";
        }

        private static bool EhDeImportacao(TNFeDetv2ParaCalculoTributoProxy item)
        {
            // An item with no origin is treated as national.
            return item.Orig.HasValue && !OrigsProdutoNacional.Contains(item.Orig.Value);
        }
    }
}
