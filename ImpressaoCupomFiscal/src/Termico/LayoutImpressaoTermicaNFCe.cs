/*
 * Lays out the NFC-e auxiliary receipt as text for a thermal printer through the inherited
 * formatadorTexto. GerarDocumentoParaImpressao renders the consumer copy and, when requested, an
 * establishment copy into the same formatter, then returns the formatter's document. Each copy
 * runs between Inicializar and Finalizar and prints, in order: header, fixed legal text, items,
 * totals and payments, tax total, additional information, query data with the access key, the
 * consumer block and the QR code graphic. All amounts and quantities are formatted with the pt-BR
 * culture from Constantes.
 */
using Belririx.Core.Constante;
using Belririx.Core.Extensions;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.Formatador;
using System;
using System.Collections.Generic;
using Belririx.Core._4._0.Extensions;
using Varejo.Core.Extensions;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico
{
    internal class LayoutImpressaoTermicaNFCe : GeradorDocumentoImpressaoCupomBase<DadosImpressaoCupomVenda>
    {
        /// <summary>
        /// The consumer copy is always printed first; the establishment copy follows only when
        /// ImprimirViaEstabelecimento is true, so the returned document holds one or two copies.
        /// </summary>
        public override EntidadeImpressao GerarDocumentoParaImpressao(DadosImpressaoCupomVenda dadosImpressaoCupomNFCe)
        {
            ImprimirIndicandoODestinatarioDaImpressao(dadosImpressaoCupomNFCe, "Via Consumidor");

            if(dadosImpressaoCupomNFCe.ImprimirViaEstabelecimento)
                ImprimirIndicandoODestinatarioDaImpressao(dadosImpressaoCupomNFCe, "Via Estabelecimento");

            return this.formatadorTexto.ObterDocumentoImpressao();
        }

        /// <summary>
        /// Finalizar sits in finally, so a copy that throws partway through is still closed on the
        /// formatter before the exception leaves this method.
        /// </summary>
        private void ImprimirIndicandoODestinatarioDaImpressao(DadosImpressaoCupomVenda dadosImpressaoCupomNFCe, string destinatarioDaImpressao)
        {
            try
            {
                formatadorTexto.Inicializar("nome_documento", 0);
                var venda = dadosImpressaoCupomNFCe.Venda;

                ImprimirCabecalho(dadosImpressaoCupomNFCe, destinatarioDaImpressao);

                ImprimirTextoFixo();

                ImprimirItensVenda(venda);

                ImprimirTotal(venda);

                ImprimirInformacaoTributos(venda);

                ImprimirInformacaoComplementar(venda);

                ImprimirInformacaoConsulta(dadosImpressaoCupomNFCe);

                ImprimirCosumidor(venda);

                // The QR code is the last element of each copy, after the consumer block.
                formatadorTexto.Grafico(dadosImpressaoCupomNFCe.QrCode);
            }
            finally
            {
                this.formatadorTexto.Finalizar();
            }
        }

        /// <summary>
        /// The logo is drawn only when present, and the copy label only when non-empty, so the
        /// default empty label prints no label line. The company name, the formatted CNPJ with
        /// state registration and a one-line address follow, closed by a horizontal rule.
        /// </summary>
        private void ImprimirCabecalho(DadosImpressaoCupomVenda dadosImpressao, string informacaoVia = "")
        {
            if (dadosImpressao.LogoCabecalho != null)
                this.formatadorTexto.Grafico(dadosImpressao.LogoCabecalho);

            if (informacaoVia != "")
                TextoCentralizado(informacaoVia);

            var empresa = dadosImpressao.Empresa;
            
            this.formatadorTexto.TextoEsquerda(empresa.RazaoSocial);
            this.formatadorTexto.TextoEsquerda(string.Format("CNPJ: {0}  Inscrição Estadual: {1}", empresa.Cnpj.FormatarCNPJParaExibicao(), empresa.InscricaoEstadual));
            this.formatadorTexto.TextoEsquerda(string.Format("{0}, {1}, {2}, {3} - {4}", empresa.Endereco.Logradouro, empresa.Endereco.Numero, empresa.Endereco.Bairro, empresa.Endereco.Municipio.Nome, empresa.Endereco.Estado));

            this.formatadorTexto.LinhaHorizontal();
        }

        private void TextoCentralizado(string texto)
        {
            this.formatadorTexto.TextoCentralizado(texto);
        }

        private void ImprimirTextoFixo()
        {
            TextoCentralizado("DANFE NFC-e - Documento Auxiliar da Nota Fiscal de Consumidor Eletrônica");
            TextoCentralizado("Não permite aproveitamento de crédito de ICMS");
        }

        private void ImprimirItensVenda(Venda venda)
        {
            IList<Item> itens = venda.Itens;
            // A null or empty item list prints no item headers, rows or closing rule.
            if (itens != null && itens.Count > 0)
            {
                // Header widths match the rows below: code padded to 13 characters, quantity to 11
                // and unit to 6.
                this.formatadorTexto.TextoEsquerda(string.Format("{0} {1}", "Código".PadRight(13, ' '), "Descrição"));

                string stringColuna1 = string.Format("{0} {1}", "Qtde".PadRight(11, ' '), "Un".PadRight(6, ' '));
                // The format {0, -14} left-aligns "Valor Unit." in 14 characters, and the total
                // header follows after one space.
                string stringColuna2 = string.Format($"{{0, -14}} {{1}}", "Valor Unit.", "Valor Total");

                // The left and right segments chained between ReterLinha and LiberarLinha are
                // grouped together as one row.
                this.formatadorTexto.ReterLinha().TextoEsquerda(stringColuna1).TextoDireita(stringColuna2).LiberarLinha();
                this.formatadorTexto.LinhaHorizontal();

                foreach (Item item in itens)
                {
                    this.formatadorTexto.TextoEsquerda(string.Format("{0} {1}", item.Produto.Codigo.PadRight(13, ' '), item.Produto.Descricao));                    

                    // Example in pt-BR: a quantity of 1234.5 prints as "1.234,500" padded left to
                    // 11, a unit value of 12.5 as "12,50", and a total of 1500 as "1.500,00"
                    // padded left to 15.
                    this.formatadorTexto.ReterLinha()
                        .TextoEsquerda(string.Format("{0}", item.Quantidade.ToString("##,##0.000", Constantes.CulturePtBR).PadLeft(11, ' ')))
                        .TextoEsquerda(item.Produto.UnidadeComercial.PadRight(6, ' '))
                        .TextoDireita(string.Format("{0}", item.Produto.ValorUnitario.ToString("##,##0.00", Constantes.CulturePtBR)))                        
                        .TextoDireita(item.CalcularValorTotal().ToString("#,##0.00", Constantes.CulturePtBR).PadLeft(15))
                        .LiberarLinha();
                }

                this.formatadorTexto.LinhaHorizontal();
            }
        }

        private void ImprimirTotal(Venda venda)
        {
            // The count is the number of Item entries, not the sum of their quantities.
            this.formatadorTexto.ReterLinha().TextoEsquerda("QTD. TOTAL DE ITENS").TextoDireita(venda.Itens.Count.ToString()).LiberarLinha();
            this.formatadorTexto.ReterLinha().TextoEsquerda("VALOR TOTAL R$").TextoDireita(venda.ValorTotal.ToString("##,##0.00", Constantes.CulturePtBR)).LiberarLinha();
                        
            // A null change is treated as zero, and the change line appears only for a positive
            // amount.
            var troco = venda.ValorTroco ?? 0;
            if (troco > 0)
            {
                this.formatadorTexto.ReterLinha().TextoEsquerda("VALOR TROCO R$").TextoDireita(troco.ToString("##,##0.00", Constantes.CulturePtBR)).LiberarLinha();
            }

            this.formatadorTexto.ReterLinha().TextoEsquerda("FORMA DE PAGAMENTO").TextoDireita("Valor Pago").LiberarLinha();
            // Prints one row per payment, labelled with the string value of its TipoPagamento.
            foreach (Pagamento item in venda.Pagamentos)
            {
                this.formatadorTexto.ReterLinha().TextoEsquerda(item.TipoPagamento.ObterValorString()).TextoDireita(item.Valor.ToString("##,##0.00", Constantes.CulturePtBR)).LiberarLinha();
            }

            this.formatadorTexto.LinhaHorizontal();
        }

        private void ImprimirInformacaoTributos(PontoDeVenda.Dominio.Vendas.Entidades.Venda venda)
        {
            this.formatadorTexto.TextoEsquerda(string.Format("{0}", "Informações dos Tributos Totais Incidentes"));
            // A null tax total prints as 0,00.
            string totalTributos = (venda.Nota.TotalTributos ?? 0).ToString("##,##0.00", Constantes.CulturePtBR);
            this.formatadorTexto.ReterLinha().TextoEsquerda("(Lei Federal 12.741/2012)").TextoDireita(totalTributos).LiberarLinha();
            this.formatadorTexto.LinhaHorizontal();
        }

        private void ImprimirInformacaoComplementar(PontoDeVenda.Dominio.Vendas.Entidades.Venda venda)
        {
            this.formatadorTexto.TextoEsquerda(venda.InformacoesAdicionais);
            this.formatadorTexto.LinhaHorizontal();
        }

        private void ImprimirInformacaoConsulta(DadosImpressaoCupomVenda dadosImpressao)
        {
            var venda = dadosImpressao.Venda;

            // A test print takes precedence: it shows only the test notice, whatever the emission
            // environment or contingency flag.
            if (dadosImpressao.EhTesteDeImpressao)
            {
                TextoCentralizado("EMISSÃO PARA FINS DE TESTE - SEM VALOR FISCAL");
            } else
            {
                // Homologation and undefined environments both print the no-fiscal-value notice.
                // Any other environment prints the contingency notice only when
                // EmissaoEmContingencia is set, and nothing otherwise.
                switch (venda.AmbienteEmissao)
                {
                    case Varejo.Core.Ambiente.AmbienteEmissao.Homologacao:
                    case Varejo.Core.Ambiente.AmbienteEmissao.Indefinido:
                        TextoCentralizado("EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL");
                        break;
                    default:
                        if (venda.EmissaoEmContingencia)
                        {
                            TextoCentralizado("EMITIDA EM CONTINGÊNCIA");
                        }
                        break;
                }
            }
            
            // Number, series and emission time come from venda.Nota and are printed on test copies
            // too.
            TextoCentralizado(string.Format("Número: {0} Série: {1} Emissão: {2}", venda.Nota.Numero.ToString(), venda.Nota.Serie.ToString(), venda.Nota.DataHoraEmissao.FormatarDataEHoraParaExibirUsuario()));
            this.formatadorTexto.AvancarLinha();
            TextoCentralizado(string.Format("Consulte pela Chave de Acesso em: {0}", venda.Nota.UrlConsultaSefaz));
            this.formatadorTexto.AvancarLinha();
            TextoCentralizado("CHAVE DE ACESSO");            
            TextoCentralizado(venda.Nota.Chave.SepararString(" ", 4));
            this.formatadorTexto.LinhaHorizontal();
        }

        /// <summary>
        /// Bloco de impressão do consumidor: CPF/CNPJ destacado, nome e endereço,
        /// ou a indicação de consumidor não identificado.
        /// </summary>
        public void ImprimirCosumidor(Venda venda)
        {
            // An identified consumer gets a CONSUMIDOR heading followed by whatever data is
            // available. When only an e-mail is set, the heading prints with nothing beneath it.
            var consumidor = venda.Consumidor;

            if (DestinatarioNotaFoiInformado(venda, consumidor))
            {
                TextoCentralizado("CONSUMIDOR");

                // The NOTA MS text can appear only when a document is highlighted on the note.
                if (venda.DocumentoDestacadoNota.HasValue)
                {
                    string cpfCnpj = $"CPF/CNPJ: {venda.DocumentoDestacadoNota.FormatarCpfOuCnpjParaExibicao()}";

                    TextoCentralizado($"{cpfCnpj}");


                    var mensagemFinal = venda.Nota.MensagemFinal;

                    // The note text is taken from the segment after the first '|'. If the message
                    // contains the marker but no '|', no note is printed.
                    if(!string.IsNullOrEmpty(mensagemFinal) && mensagemFinal.Contains("NOTA MS") && mensagemFinal.Contains("|"))
                    {
                        // Example: "NOTA MS | texto da nota | resto" splits into three parts, and
                        // "texto da nota" is printed after trimming.
                        var adicionarNotaMS = mensagemFinal.Split('|')[1].Trim();
                        TextoCentralizado(adicionarNotaMS);
                    }
                }

                if (consumidor != null)
                {
                    if(consumidor.Nome.HasValue())
                        TextoCentralizado(consumidor.Nome);

                    if(consumidor.Endereco != null)
                    {
                        var endereco = consumidor.Endereco;
                        // The address line prints only when all five fields are non-blank; a
                        // single blank field suppresses the whole line.
                        if (PossuiConteudoParaImpressao(endereco))
                            TextoCentralizado($"{endereco.Logradouro}, {endereco.Numero}, {endereco.Bairro}, {endereco.NomeMunicipio}-{endereco.SiglaUF}");
                    }
                }
            }
            else
            {
                TextoCentralizado("CONSUMIDOR NÃO IDENTIFICADO");
            }

            this.formatadorTexto.LinhaHorizontal();
        }

        private static bool PossuiConteudoParaImpressao(PontoDeVenda.Dominio.Vendas.Entidades.CompEndereco endereco)
        {
            return NaoEstaEmBranco(endereco.Logradouro)
                && NaoEstaEmBranco(endereco.Numero)
                && NaoEstaEmBranco(endereco.Bairro)
                && NaoEstaEmBranco(endereco.NomeMunicipio)
                && NaoEstaEmBranco(endereco.SiglaUF);
        }

        private static bool NaoEstaEmBranco(string conteudo)
        {
            return !string.IsNullOrWhiteSpace(conteudo);
        }

        /// <summary>
        /// Houve identificação do tomador/destinatário (cadastro, documento destacado ou e-mail).
        /// </summary>
        private static bool DestinatarioNotaFoiInformado(Venda venda, CompConsumidor consumidor)
        {
            // Any one of the three is enough, and a consumer record counts even when its name and
            // address are empty.
            return consumidor != null
                || venda.DocumentoDestacadoNota.HasValue
                || !string.IsNullOrEmpty(venda.EmailDestacadoNota);
        }               
    }
}
