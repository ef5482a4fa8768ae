/*
 * Builds the consumer fiscal note structure (TNFev2) for one sale, ready for XML serialization,
 * from the sale and the issuer's registration data. Converter fills the header, issuer, freight
 * and extra-info blocks, then adds the buyer block if there is one, the item lines with their ICMS
 * groups, the payments grouped by type, and the totals, which are summed from the finished item
 * lines. The private predicates decide which optional blocks appear. The class keeps no state
 * between calls, so each call builds an independent note.
 */
using System;
using System.Linq;
using Belririx.Core._4._0.Extensions;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.ObjetosDeValor;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.Enums;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Ambiente;

namespace NotaConsumidor.EmissaoNota.Conversor
{
    /// <summary>
    /// Holds no fields, so one instance can serve concurrent conversions as long as the inputs are
    /// not shared and mutated.
    /// </summary>
    public class ConversorVendaParaNFCe : IConversorVendaParaNFCe
    {
        /// <summary>
        /// Replaces the first item's description whenever the sale's environment is anything other
        /// than production.
        /// </summary>
        private const string NomePrimeiroItemHomologacao = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
        /// <summary>
        /// Fallback barcode text for products with no EAN, used for both the commercial and the
        /// taxation barcode.
        /// </summary>
        private const string SemGTIN = "SEM GTIN";

        /// <summary>
        /// Expects venda.Nota to already carry a series, number and emission time, because their
        /// .Value is read without a check. tipoEmissao is copied as given into tpEmis, and the
        /// environment comes from venda.AmbienteEmissao. Note key, digest and signature are not
        /// filled here.
        /// </summary>
        public TNFev2 Converter(Venda venda, IDadosEmissorNota dadosEmissor, int tipoEmissao)
        {
            // mod 65 is the consumer note model. The purpose is fixed to a normal, in-person sale
            // to a final consumer, freight is fixed to no charge, and infCpl takes the sale's
            // additional information unchanged.
            var notaFiscal = new TNFev2
            {
                infNFe = new TNFeInfNFev2
                {
                    ide = new TNFeInfNFeIdev2
                    {
                        cUF = dadosEmissor.CodigoUF,
                        natOp = "VENDA PARA CONSUMIDOR FINAL",
                        mod = 65,
                        serie = venda.Nota.Serie.Value,
                        nNF = venda.Nota.Numero.Value,
                        dhEmi = venda.Nota.DataHoraEmissao.Value,
                        tpNF = (int)NaturezaOperacao.Saida,
                        cMunFG = dadosEmissor.CodigoMunicipio,
                        tpEmis = tipoEmissao,
                        tpAmb = (int)venda.AmbienteEmissao,
                        finNFe = (int)FinalidadeEmissaoNota.Normal,
                        indFinal = (int)ConsumidorFinal.Sim,
                        indPres = (int)PresencaConsumidor.OperacaoPresencial,
                        procEmi = 0
                    },
                    emit = new TNFeInfNFeEmitv2
                    {
                        CNPJ = dadosEmissor.CNPJ,
                        xNome = dadosEmissor.Nome,
                        xFant = dadosEmissor.NomeFantasia.ToNullIfEmpty(),
                        enderEmit = new TEndEmiv2
                        {
                            xLgr = dadosEmissor.Logradouro,
                            nro = dadosEmissor.Numero,
                            xBairro = dadosEmissor.Bairro,
                            xCpl = string.IsNullOrWhiteSpace(dadosEmissor.Complemento) ? null : dadosEmissor.Complemento,
                            cMun = dadosEmissor.CodigoMunicipio,
                            xMun = dadosEmissor.NomeMunicipio,
                            UF = dadosEmissor.SiglaUF,
                            CEP = dadosEmissor.CEP,
                            cPais = dadosEmissor.CodigoPais,
                            xPais = dadosEmissor.NomePais,
                            fone = dadosEmissor.Telefone
                        },
                        IE = dadosEmissor.InscricaoEstadual,
                        CRT = (int)dadosEmissor.CodigoRegimeTributario
                    },
                    transp = new TNFeInfNFeTranspv2()
                    {
                        modFrete = (int)TipoFrete.SemCobranaFrete
                    },
                    infAdic = new TNFeInfNFeInfAdicv2
                    {
                        infCpl = venda.InformacoesAdicionais
                    }
                }
            };

            // A note rebuilt from a sale whose key is stored (e.g. issued offline, now resent) keeps
            // that key's numeric code, so it goes out under the key already printed and stored.
            if (venda.Nota.Chave.HasValue())
            {
                // The key is parsed only when it has a value. Otherwise cNF is left at its default
                // for later steps to set.
                notaFiscal.infNFe.ide.cNF = new ChaveNFCe(venda.Nota.Chave).CodigoNumerico;
            }

            // A registered consumer takes priority. The loose document typed at checkout is used
            // only when the consumer is missing or has neither a valid CPF/CNPJ nor a foreign ID.
            if (EhConsumidorValido(venda))
            {
                // The same number is tested separately as a CNPJ and as a CPF, and each field is
                // filled only if its own check passes. When only a foreign ID qualifies, both stay
                // null.
                notaFiscal.infNFe.dest = new TNFeInfNFeDestv2
                {
                    CNPJ = venda.Consumidor.CpfCnpj.EhUmCnpjValido() ? venda.Consumidor.CpfCnpj : (long?)null,
                    CPF = venda.Consumidor.CpfCnpj.EhUmCpfValido() ? venda.Consumidor.CpfCnpj : (long?)null,
                    idEstrangeiro = venda.Consumidor.IdEstrangeiro.ToNullIfEmpty(),
                    xNome = venda.Consumidor.Nome,
                    email = venda.Consumidor.Email,
                };

                // The address is all-or-nothing. If any required field is blank or any code is
                // missing or not positive, enderDest is omitted and the buyer block carries only
                // the identification.
                if (EstaPreenchidoTodosOsCamposObrigatorios(venda))
                {
                    // Only here is the consumer's phone copied. The loose-document branch below
                    // sends no phone, name or address.
                    notaFiscal.infNFe.dest.enderDest = new TEnderecov2
                    {
                        CEP = venda.Consumidor.Endereco.CEP,
                        cPais = venda.Consumidor.Endereco.CodigoPais,
                        xPais = venda.Consumidor.Endereco.NomePais,
                        UF = venda.Consumidor.Endereco.SiglaUF,
                        cMun = venda.Consumidor.Endereco.CodigoMunicipio,
                        xMun = venda.Consumidor.Endereco.NomeMunicipio,
                        xBairro = venda.Consumidor.Endereco.Bairro,
                        xCpl = string.IsNullOrWhiteSpace(venda.Consumidor.Endereco.Complemento) ? null : venda.Consumidor.Endereco.Complemento,
                        xLgr = venda.Consumidor.Endereco.Logradouro,
                        nro = venda.Consumidor.Endereco.Numero,
                        fone = venda.Consumidor.Telefone
                    };
                }
            }
            else if (EhCpfCnpjValido(venda.DocumentoDestacadoNota))
            {
                // Used when only a CPF/CNPJ was typed for the note. The buyer gets just the
                // document and, if given, the email.
                notaFiscal.infNFe.dest = new TNFeInfNFeDestv2
                {
                    CNPJ = venda.DocumentoDestacadoNota.EhUmCnpjValido() ? venda.DocumentoDestacadoNota : (long?)null,
                    CPF = venda.DocumentoDestacadoNota.EhUmCpfValido() ? venda.DocumentoDestacadoNota : (long?)null,
                    email = venda.EmailDestacadoNota.ToNullIfEmpty()
                };
            }

            // Items are numbered from 1 in sale order (nItem = i + 1), so the order of venda.Itens
            // fixes the item numbers.
            notaFiscal.infNFe.det = new System.Collections.Generic.List<TNFeInfNFeDetv2>();

            // Each pass reads venda.Itens[i] directly, so the sale list must already hold every
            // item in final order.
            for (int i = 0; i < venda.Itens.Count; i++)
            {
                var itemVenda = venda.Itens[i];
                var nomeProduto = itemVenda.Produto.Descricao;

                // Only index 0 is renamed. All later items keep their own descriptions even
                // outside production.
                if (i == 0 && venda.AmbienteEmissao != AmbienteEmissao.Producao)
                {
                    nomeProduto = NomePrimeiroItemHomologacao;
                }

                // A missing conversion factor counts as 1, so the commercial and taxation
                // quantities match. Example: 2 boxes with a factor of 12 give qTrib 24, and a
                // gross value of 30.00 gives vUnTrib 30.00 / 24 = 1.25.
                var quantidadeTributacao = itemVenda.Quantidade * (itemVenda.Produto.FatorConversaoUnidadeTributacao ?? 1);
                // vProd and vUnTrib both come from the value before the discount, and the discount
                // goes separately in vDesc. uTrib and cEANTrib fall back to the commercial unit
                // and barcode when the product has no taxation ones.
                var item = new TNFeInfNFeDetv2
                {
                    nItem = i + 1,
                    prod = new TNFeInfNFeDetProdv2
                    {
                        cProd = itemVenda.Produto.Codigo,
                        xProd = nomeProduto,
                        NCM = itemVenda.Produto.NCM,
                        cEAN = itemVenda.Produto.EAN ?? SemGTIN,
                        CFOP = (int)itemVenda.Produto.TransacaoVarejo.CFOP,
                        uCom = itemVenda.Produto.UnidadeComercial,
                        cBenef = itemVenda.Produto.CodigoBeneficioFiscal,
                        CEST = itemVenda.Produto.CEST,
                        qCom = itemVenda.Quantidade,
                        vUnCom = itemVenda.Produto.ValorUnitario,
                        vProd = itemVenda.CalcularValorTotalSemDesconto(),
                        cEANTrib = itemVenda.Produto.EANTributacao ?? itemVenda.Produto.EAN ?? SemGTIN,
                        uTrib = itemVenda.Produto.UnidadeTributacao ?? itemVenda.Produto.UnidadeComercial,
                        qTrib = quantidadeTributacao,
                        vUnTrib = (itemVenda.CalcularValorTotalSemDesconto() / quantidadeTributacao),
                        vDesc = itemVenda.ValorDesconto,
                        indTot = (int)ComposicaoValorNaNota.ValorTotalBrutoBuscadoDentroXML
                    },
                    imposto = new TNFeInfNFeDetImpostov2
                    {
                        ICMS = new TNFeInfNFeDetImpostoICMSv2
                        {
                            ICMS00 = itemVenda.Produto.TransacaoVarejo.Cst != CstICMS.Cst00 ? null : new InterfIcmsNfev2
                            {
                                orig = (int)itemVenda.Produto.OrigemMercadoria,
                                CST = (int)itemVenda.Produto.TransacaoVarejo.Cst.Value,
                                modBC = itemVenda.ICMS.ModalidadeBaseCalculo,
                                vBC = itemVenda.ICMS.ValorBaseCalculo,
                                pICMS = itemVenda.ICMS.Aliquota,
                                vICMS = itemVenda.ICMS.Valor,
                                vFCP = itemVenda.ICMS.ValorFCP,
                                pFCP = itemVenda.ICMS.AliquotaFCP,
                            },
                            ICMS20 = itemVenda.Produto.TransacaoVarejo.Cst != CstICMS.Cst20 ? null : new InterfIcmsNfev2
                            {
                                orig = (int)itemVenda.Produto.OrigemMercadoria,
                                CST = (int)itemVenda.Produto.TransacaoVarejo.Cst.Value,
                                modBC = itemVenda.ICMS.ModalidadeBaseCalculo,
                                pRedBC = itemVenda.Produto.ICMS.PercentualReducaoBaseCalculo,
                                vBC = itemVenda.ICMS.ValorBaseCalculo,
                                pICMS = itemVenda.ICMS.Aliquota,
                                vICMS = itemVenda.ICMS.Valor,
                                vBCFCP = itemVenda.ICMS.AliquotaFCP == null ? null : itemVenda.ICMS.ValorBaseCalculo,
                                pFCP = itemVenda.ICMS.AliquotaFCP,
                                vFCP = itemVenda.ICMS.ValorFCP
                            },
                            ICMS40 = (itemVenda.Produto.TransacaoVarejo.Cst != CstICMS.Cst40 && itemVenda.Produto.TransacaoVarejo.Cst != CstICMS.Cst41 && itemVenda.Produto.TransacaoVarejo.Cst != CstICMS.Cst50) ? null : new InterfIcmsNfev2
                            {
                                orig = (int)itemVenda.Produto.OrigemMercadoria,
                                CST = (int)itemVenda.Produto.TransacaoVarejo.Cst.Value
                            },
                            ICMS51 = itemVenda.Produto.TransacaoVarejo.Cst != CstICMS.Cst51 ? null : new InterfIcmsNfev2
                            {
                                orig = (int)itemVenda.Produto.OrigemMercadoria,
                                CST = (int)itemVenda.Produto.TransacaoVarejo.Cst.Value
                            },
                            ICMS60 = itemVenda.Produto.TransacaoVarejo.Cst != CstICMS.Cst60 ? null : new InterfIcmsNfev2
                            {
                                orig = (int)itemVenda.Produto.OrigemMercadoria,
                                CST = (int)itemVenda.Produto.TransacaoVarejo.Cst.Value,
                                vBCSTRet = null,
                                vICMSSTRet = null,
                                pST = null,
                            },
                            ICMSSN102 = (itemVenda.Produto.TransacaoVarejo.Csosn != CsosnICMS.Csosn102 &&
                                        itemVenda.Produto.TransacaoVarejo.Csosn != CsosnICMS.Csosn103 &&
                                        itemVenda.Produto.TransacaoVarejo.Csosn != CsosnICMS.Csosn300 &&
                                        itemVenda.Produto.TransacaoVarejo.Csosn != CsosnICMS.Csosn400) ? null : new InterfIcmsNfev2
                            {
                                orig = (int)itemVenda.Produto.OrigemMercadoria,
                                CSOSN = (int?)itemVenda.Produto.TransacaoVarejo.Csosn,
                            },
                            ICMSSN500 = (itemVenda.Produto.TransacaoVarejo.Csosn != CsosnICMS.Csosn500) ? null : new InterfIcmsNfev2
                            {
                                orig = (int)itemVenda.Produto.OrigemMercadoria,
                                CSOSN = (int?)itemVenda.Produto.TransacaoVarejo.Csosn,
                            },
                        }
                    }
                };

                // The fuel group is added only for products with an ANP code, and UFCons is always
                // the issuer's state.
                if (itemVenda.Produto.CodigoANP != null)
                {
                    var codigoANP = itemVenda.Produto.CodigoANP;
                    item.prod.comb = new TNFeInfNFeDetProdCombv2
                    {
                        cProdANP = codigoANP.Value,
                        descANP = itemVenda.Produto.DescricaoANP,
                        pGLP = itemVenda.Produto.PercentualGLP,
                        pGNn = itemVenda.Produto.PercentualGNN,
                        pGNi = itemVenda.Produto.PercentualGNI,
                        UFCons = dadosEmissor.SiglaUF
                    };
                }

                notaFiscal.infNFe.det.Add(item);
            }

            // Payments are grouped by type, so each payment method appears once with its amounts
            // summed. Change goes in vTroco only when the sale records it.
            notaFiscal.infNFe.pag = new TNFeInfNFePagGrupov2
            {
                vTroco = venda.ValorTroco.HasValue ? venda.ValorTroco.Value : (decimal?) null,
                detPag = venda.Pagamentos.GroupBy(p => new { p.TipoPagamento })
                            .Select(g =>
                            {
                                // Every member of a group has the same type, so the first one
                                // stands for all of them.
                                var tipoPagamento = g.First().TipoPagamento;
                                // Example: two credit card payments of 50.00 and 30.00 become a
                                // single entry with vPag 80.00.
                                var valorPagamento = g.Sum(p => p.Valor);

                                // Only credit and debit cards get a card block, with tpIntegra 2
                                // and no acquirer or authorization data. All other types leave
                                // card null.
                                TNFeInfNFePagCardv2 cartao = null;
                                if (EhPagamentoNoCartao(tipoPagamento))
                                {
                                    cartao = new TNFeInfNFePagCardv2()
                                    {
                                        tpIntegra = 2
                                    };
                                }

                                // Only cash is marked as paid in full at once. Every other type,
                                // including cards, is marked as deferred.
                                var indPag = tipoPagamento == TipoPagamento.Dinheiro ? (int)IndicadorFormaPagamento.Vista : (int)IndicadorFormaPagamento.Prazo;
                                return new TNFeInfNFePagv2
                                {
                                    indPag = indPag,
                                    tPag = (int)tipoPagamento,
                                    vPag = valorPagamento,
                                    card = cartao,
                                };
                            }
            ).ToList()
            };

            // Totals are summed from the item lines already built, so they match what went into
            // det. Missing tax or discount values count as zero.
            decimal valorIcms = 0;
            decimal valorBcIcms = 0;
            decimal valorIcmsFcp = 0;
            decimal valorProdTotal = 0;
            decimal valorDescontoProd = 0;
            foreach (var item in notaFiscal.infNFe.det)
            {
                valorBcIcms += item.imposto.ICMS.vBC ?? 0;
                valorIcms += item.imposto.ICMS.vICMS ?? 0;
                valorIcmsFcp += item.imposto.ICMS.vFCP ?? 0;
                valorProdTotal += item.prod.vProd;
                valorDescontoProd += item.prod.vDesc ?? 0;
            }

            // vNF does not come from the item sums. It is the sale total minus the sale-level
            // discount, with a missing discount taken as zero. Example: 100.00 with 5.00 off gives
            // 95.00, and 100.00 with no discount gives 100.00.
            notaFiscal.infNFe.total = new TNFeInfNFeTotalv2
            {
                ICMSTot = new TNFeInfNFeTotalICMSTotv2
                {
                    vBC = valorBcIcms,
                    vICMS = valorIcms,
                    vFCP = valorIcmsFcp,
                    vProd = valorProdTotal,
                    vNF = venda.ValorTotal - (venda.ValorDescontoAplicado ?? 0),
                    vDesc = valorDescontoProd
                }
            };

            // The technical-responsible block is filled with fixed values on every note, whatever
            // the issuer or environment.
            notaFiscal.infNFe.infRespTec = new TNFeInfNFeInfRespTec
            {
                CNPJ = 447041000120L,
                fone = "04700000000",
                email = "suporte@empresa.example",
                xContato = "EMPRESA RESPONSAVEL TECNICA LTDA",
            };

            // The note is returned as built, with no check of the totals against the payments.
            return notaFiscal;
        }

        /// <summary>
        /// Returns false for a missing consumer. Otherwise a valid CPF/CNPJ is enough, and so is a
        /// foreign ID that is not blank even if the document is invalid.
        /// </summary>
        private static bool EhConsumidorValido(Venda venda)
        {
            return venda.Consumidor != null && (EhCpfCnpjValido(venda.Consumidor.CpfCnpj) || !string.IsNullOrWhiteSpace(venda.Consumidor.IdEstrangeiro));
        }

        /// <summary>
        /// A null value is rejected before the CNPJ and CPF checks run. The number passes if it is
        /// valid as either one.
        /// </summary>
        private static bool EhCpfCnpjValido(long? cpfCnpj)
        {
            return cpfCnpj.HasValue && (cpfCnpj.EhUmCnpjValido() || cpfCnpj.EhUmCpfValido());
        }

        /// <summary>
        /// Only credit and debit cards count. Every other payment type is treated as having no card
        /// data.
        /// </summary>
        private bool EhPagamentoNoCartao(TipoPagamento tipoPagamento)
        {
            return tipoPagamento == TipoPagamento.CartaoCredito || tipoPagamento == TipoPagamento.CartaoDebito;
        }

        /// <summary>
        /// Requires street, number, district, municipality code and name, and state code and
        /// abbreviation. The codes must be present and above zero, and the texts must not be blank.
        /// CEP, country and complement are not checked. It reads venda.Consumidor without a null
        /// check, so it is only called after EhConsumidorValido has passed.
        /// </summary>
        private static bool EstaPreenchidoTodosOsCamposObrigatorios(Venda venda)
        {
            return venda.Consumidor.Endereco != null && !string.IsNullOrWhiteSpace(venda.Consumidor.Endereco.Logradouro) &&
                !string.IsNullOrWhiteSpace(venda.Consumidor.Endereco.Numero) &&
                !string.IsNullOrWhiteSpace(venda.Consumidor.Endereco.Bairro) &&
                venda.Consumidor.Endereco.CodigoMunicipio != null && venda.Consumidor.Endereco.CodigoMunicipio.Value > 0 && !string.IsNullOrWhiteSpace(venda.Consumidor.Endereco.NomeMunicipio) &&
                venda.Consumidor.Endereco.CodigoUF != null && venda.Consumidor.Endereco.CodigoUF.Value > 0 && !string.IsNullOrWhiteSpace(venda.Consumidor.Endereco.SiglaUF);

        }


    }
}
