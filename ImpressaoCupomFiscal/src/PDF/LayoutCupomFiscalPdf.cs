/*
 * Lays out the NFC-e auxiliary document for a sale as a 100-character-wide PDF, using the
 * inherited formatadorTexto. GerarPDF writes the sections in a fixed order: header, fixed legal
 * text, item table, totals and payments, tax total, additional information, environment notice and
 * access key, consumer, and finally the QR code and authorization protocol. A new-page handler
 * reprints the header at every page break. The imprimindoItens field is true only while items are
 * being written, and while it is true the reprinted header ends with the item column headings
 * instead of a horizontal rule. Columns get a fixed width through padding, and right-aligned
 * values are padded to fill whatever remains of the 100-character line.
 */
using System;
using System.Linq;
using PrintService.ImpressaoGDI.MidiaImpressao;
using Belririx.Core.Constante;
using Belririx.Core._4._0.Extensions;
using PrintService.Dominio.Entidades.GDI;
using PrintService.ImpressaoGDI.Formatador;
using System.Drawing;
using PrintService.ImpressaoGDI.Dispositivo;
using Belririx.Core.Extensions;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Ambiente;
using Varejo.Core.Extensions;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.PDF {
    class LayoutCupomFiscalPdf : GeradorPdfCupomBase<DadosImpressaoCupomVenda> {
        /// <summary>
        /// Column widths are in characters. The item description takes whatever the other five
        /// cells leave of the QtdeCaracteresPorLinha line.
        /// </summary>
        private const int QtdCaracteresReservadoParaQtdItem = 11;
        private const int QtdCaracteresReservadoQtdUnidadeMedida = 4;
        private const int QtdCaracteresReservadoParaCodigoProduto = 10;
        private const int QtdCaracteresReservadoParaValorDecimal = 11;
        public const int QtdeCaracteresPorLinha = 100;

        /// <summary>
        /// Shared between ImprimirItensVenda and the page-break path through ImprimirCabecalho, so
        /// a page break in the middle of the item list repeats the column headings.
        /// </summary>
        private Boolean imprimindoItens = false;

        public override byte[] GerarPDF(DadosImpressaoCupomVenda dadosImpressao) {
            // The page-break handler passes an empty via text, so continued pages show the header
            // without a via line.
            EventoImpressao.NewPageHandler nPg = delegate {
                ImprimirCabecalho(dadosImpressao, "");
            };

            try {
                formatadorTexto.OnNewPage += nPg;
                // Inicializar must run before any section is written.
                formatadorTexto.Inicializar("nome_documento");
                var venda = dadosImpressao.Venda;

                //Cabeçalho
                ImprimirCabecalho(dadosImpressao);

                //Texto fixo inserido pelo sistema
                ImprimirTextoFixo();

                //Itens
                ImprimirItensVenda(venda);

                //Total da venda
                ImprimirTotal(venda);

                //Informação Tributo
                ImprimirInformacaoTributo(venda);

                //Inserindo informações adicionais do contribuinte
                ImprimirInformacaoComplementar(venda);

                //Aviso de homologação ou emitido em contingência
                ImprimirInformacaoConsulta(dadosImpressao);

                //Consumidor
                ImprimirCosumidor(venda);

                //QR Code
                ImprimirConsultaQrCode(venda, dadosImpressao.QrCode);

                // ObterPDF is called only after every section has been written.
                return formatadorTexto.ObterPDF();
            }
            finally {
                // Detaching the handler in finally, even when a section throws, stops later
                // GerarPDF calls on this instance from accumulating handlers.
                formatadorTexto.OnNewPage -= nPg;
            }

            
        }

        /// <summary>
        /// Both calls in this class pass an empty informacaoVia, so the centered via line is never
        /// printed from here. The header prints the logo when one exists, then the company name,
        /// tax IDs and address.
        /// </summary>
        private void ImprimirCabecalho(DadosImpressaoCupomVenda dadosImpressao, string informacaoVia = "") {

            if (dadosImpressao.LogoCabecalho != null)
                formatadorTexto.Grafico(dadosImpressao.LogoCabecalho);
            if (informacaoVia != "")
                 TextoCentralizado(informacaoVia);
            Empresa empresa = dadosImpressao.Empresa;

            formatadorTexto.TextoEsquerda(empresa.RazaoSocial);
            formatadorTexto.TextoEsquerda(String.Format("CNPJ: {0}   Inscrição Estadual: {1}",
                                                        empresa.Cnpj.FormatarCNPJParaExibicao(),
                                                        empresa.InscricaoEstadual));
            formatadorTexto.TextoEsquerda(String.Format("{0}, {1}, {2}, {3} - {4}",
                                                        empresa.Endereco.Logradouro,
                                                        empresa.Endereco.Numero,
                                                        empresa.Endereco.Bairro,
                                                        empresa.Endereco.Municipio.Nome,
                                                        empresa.Endereco.Estado));
            // During the item list this prints the column headings again, so the table continues
            // on the new page. Otherwise it prints a separating rule.
            if(imprimindoItens)
                ImprimirCabecalhoItens();
            else
                formatadorTexto.LinhaHorizontal();
        }


        private void TextoCentralizado(string texto) {
            formatadorTexto.TextoCentralizado(texto);
        }

        private void ImprimirTextoFixo() {

            TextoCentralizado("DANFE NFC-e - Documento Auxiliar da Nota Fiscal de Consumidor Eletrônica");
            TextoCentralizado("Não permite aproveitamento de crédito de ICMS");
        }

        /// <summary>
        /// When the list is null or empty the whole table is skipped, including its headings, and
        /// imprimindoItens stays false.
        /// </summary>
        private void ImprimirItensVenda(Venda venda) {
            var itens = venda.Itens;
            if(itens != null && itens.Count > 0) {
                imprimindoItens = true;
                //Cabecalho dos itens
                ImprimirCabecalhoItens();
                //Itens da venda
                for(var i = 0; i < itens.Count; i++) {
                    var itemVenda = itens[i];
                    var produto = itemVenda.Produto;

                    CelulaImpressaoGDI celulaImpressaoCodigoProduto = new CelulaImpressaoGDI(produto.Codigo.PadRight(QtdCaracteresReservadoParaCodigoProduto, ' '), BordaFlags.Direita | BordaFlags.Esquerda);
                    // For example, a quantity of 2.5 formats in pt-BR as "2,500 " with a trailing
                    // space, which is padded on the left to 11 characters. Padding never
                    // truncates, so a value longer than its reserved width widens its cell.
                    CelulaImpressaoGDI celulaImpressaoQtdItemVenda = new CelulaImpressaoGDI(itemVenda.Quantidade.ToString("##,##0.000 ", Constantes.CulturePtBR).PadLeft(QtdCaracteresReservadoParaQtdItem, ' '), BordaFlags.Direita | BordaFlags.Esquerda);
                    CelulaImpressaoGDI celulaImpressaoUnidadeDeMedida = new CelulaImpressaoGDI(produto.UnidadeComercial.PadRight(QtdCaracteresReservadoQtdUnidadeMedida, ' '), BordaFlags.Direita | BordaFlags.Esquerda);
                    CelulaImpressaoGDI celulaImpressaoValorProduto = new CelulaImpressaoGDI(produto.ValorUnitario.ToString("##,##0.00 ", Constantes.CulturePtBR).PadLeft(QtdCaracteresReservadoParaValorDecimal, ' '), BordaFlags.Direita | BordaFlags.Esquerda);
                    CelulaImpressaoGDI celulaImpressaoTotalDoItem = new CelulaImpressaoGDI(itemVenda.CalcularValorTotal().ToString("#,##0.00 ", Constantes.CulturePtBR).PadLeft(QtdCaracteresReservadoParaValorDecimal, ' '), BordaFlags.Direita | BordaFlags.Esquerda);

                    //Descricao do produto vendido
                    int qtdCaracteresReservadoOutrasCelulas = celulaImpressaoCodigoProduto.Texto.Length +
                        celulaImpressaoQtdItemVenda.Texto.Length + celulaImpressaoUnidadeDeMedida.Texto.Length +
                        celulaImpressaoValorProduto.Texto.Length + celulaImpressaoTotalDoItem.Texto.Length;

                    // With every cell at its reserved width, the other cells total 10+11+4+11+11 =
                    // 47, leaving 53 for the description. A 13-character product code leaves 50
                    // instead.
                    var qtdCaracteresRestantes = QtdeCaracteresPorLinha - (qtdCaracteresReservadoOutrasCelulas);
                    // A description longer than the remaining width is cut. For example, a
                    // 60-character description with 53 remaining prints only its first 53
                    // characters. Shorter descriptions are padded so the following cells line up.
                    string descProduto = produto.Descricao.Length > qtdCaracteresRestantes ? produto.Descricao.Substring(0, qtdCaracteresRestantes) : produto.Descricao;

                    CelulaImpressaoGDI celulaImpressaoDescricaoProduto = new CelulaImpressaoGDI(descProduto.PadRight(qtdCaracteresRestantes, ' '), BordaFlags.Direita | BordaFlags.Esquerda);

                    formatadorTexto.ImprimirTexto(celulaImpressaoCodigoProduto, celulaImpressaoDescricaoProduto, celulaImpressaoQtdItemVenda,
                                                  celulaImpressaoUnidadeDeMedida, celulaImpressaoValorProduto, celulaImpressaoTotalDoItem);
                }
                // Reset so that a page break during the later sections prints a rule instead of
                // item headings.
                imprimindoItens = false;
            }
        }

        /// <summary>
        /// The heading cells use the same widths as the item rows: 10, 11, 4, 11 and 11, leaving 53
        /// for "Descrição". This keeps the headings aligned with the values under them. Heading
        /// cells have all four borders, while item cells have only left and right borders.
        /// </summary>
        private void ImprimirCabecalhoItens() {
            CelulaImpressaoGDI celulaImpressaoCabCodigoItem = new CelulaImpressaoGDI("Código".PadRight(QtdCaracteresReservadoParaCodigoProduto, ' '), BordaFlags.Esquerda | BordaFlags.Direita | BordaFlags.Topo | BordaFlags.Inferior);
            CelulaImpressaoGDI celulaImpressaoCabQtdItemVenda = new CelulaImpressaoGDI("Qtde ".PadLeft(QtdCaracteresReservadoParaQtdItem, ' '), BordaFlags.Esquerda | BordaFlags.Direita | BordaFlags.Topo | BordaFlags.Inferior);
            CelulaImpressaoGDI celulaImpressaoCabUnidadeDeMedida = new CelulaImpressaoGDI("Un".PadRight(QtdCaracteresReservadoQtdUnidadeMedida, ' '), BordaFlags.Esquerda | BordaFlags.Direita | BordaFlags.Topo | BordaFlags.Inferior);
            CelulaImpressaoGDI celulaImpressaoCabValorProduto = new CelulaImpressaoGDI("Vl Unit. ".PadLeft(QtdCaracteresReservadoParaValorDecimal, ' '), BordaFlags.Esquerda | BordaFlags.Direita | BordaFlags.Topo | BordaFlags.Inferior);
            CelulaImpressaoGDI celulaImpressaoCabTotalDoItem = new CelulaImpressaoGDI("Vl Total ".PadLeft(QtdCaracteresReservadoParaValorDecimal, ' '), BordaFlags.Esquerda | BordaFlags.Direita | BordaFlags.Topo | BordaFlags.Inferior);

            int qtdCaracteresReservadoOutrasCelulas = celulaImpressaoCabCodigoItem.Texto.Length + celulaImpressaoCabQtdItemVenda.Texto.Length + celulaImpressaoCabUnidadeDeMedida.Texto.Length + celulaImpressaoCabValorProduto.Texto.Length + celulaImpressaoCabTotalDoItem.Texto.Length;
            int qtdCaracteresRestantes = QtdeCaracteresPorLinha - (qtdCaracteresReservadoOutrasCelulas);
            CelulaImpressaoGDI celulaImpressaoCabDescricaoProduto = new CelulaImpressaoGDI("Descrição".PadRight(qtdCaracteresRestantes, ' '), BordaFlags.Esquerda | BordaFlags.Direita | BordaFlags.Topo | BordaFlags.Inferior);

            // The cell order here must match the order used for item rows: code, description,
            // quantity, unit, unit value, total.
            formatadorTexto.ImprimirTexto(celulaImpressaoCabCodigoItem, celulaImpressaoCabDescricaoProduto, celulaImpressaoCabQtdItemVenda, celulaImpressaoCabUnidadeDeMedida, celulaImpressaoCabValorProduto, celulaImpressaoCabTotalDoItem);

        }

        private void ImprimirTotal(Venda venda) {

            // This counts item lines, not the sum of their quantities.
            int qtdeItens = venda.Itens == null ? 0 : venda.Itens.Count;
            // A propriedade LEFT da string para quem não conhece, justifica o texto a esquerda, indicando a quantidade de caracteres total, no caso da linha é 100
            // Sendo qualquer valor a mais que for inserido na coluna da direita, ele não irá alterar a posição da coluna esquerda.

            formatadorTexto.TextoEsquerda(String.Format("{0}{1}",
                                                        "QTD. TOTAL DE ITENS",
                                                        qtdeItens.ToString().PadLeft(QtdeCaracteresPorLinha - "QTD. TOTAL DE ITENS".Length)));

            // "VALOR TOTAL R$" is 14 characters, so the value is padded to 86. For example, 1234.5
            // prints as "1.234,50" ending at column 100.
            formatadorTexto.TextoEsquerda(String.Format("{0}{1}",
                                                        "VALOR TOTAL R$",
                                                        venda.ValorTotal.ToString("#,###,##0.00", Constantes.CulturePtBR).PadLeft(QtdeCaracteresPorLinha - "VALOR TOTAL R$".Length)));

            // When ValorDescontoAplicado is null the comparison is false and no discount line is
            // printed. The ?? 0 only unwraps the nullable.
            if(venda.ValorDescontoAplicado > 0) {
                var valorDesconto = venda.ValorDescontoAplicado ?? 0;
                formatadorTexto.TextoEsquerda(String.Format("{0}{1}",
                                                            "VALOR DESCONTOS R$",
                                                            valorDesconto.ToString("#,###,##0.00", Belririx.Core.Constante.Constantes.CulturePtBR).PadLeft(QtdeCaracteresPorLinha -
                                                                                                                       "VALOR DESCONTOS R$".Length)));
            
            }
            formatadorTexto.TextoEsquerda(string.Format("{0}{1}",
                                                        "FORMA DE PAGAMENTO",
                                                        "Valor Pago".PadLeft(QtdeCaracteresPorLinha - "FORMA DE PAGAMENTO".Length,' ')));
            // Each payment gets one line: the payment type's display name on the left and its
            // amount right-aligned to column 100.
            foreach(var pagamento in venda.Pagamentos) {
                var nomeFormaPgto = pagamento.TipoPagamento.ObterValorString();                
                formatadorTexto.TextoEsquerda(String.Format("{0}{1}",
                                                            nomeFormaPgto,
                                                            pagamento.Valor.ToString("##,##0.00",
                                                            Constantes.CulturePtBR).PadLeft(QtdeCaracteresPorLinha - nomeFormaPgto.Length)));
            }
            formatadorTexto.LinhaHorizontal();
        }

        private void ImprimirInformacaoTributo(Venda venda) {
            // A null TotalTributos prints as 0,00.
            var valorTributo = venda.Nota.TotalTributos ?? 0;
            formatadorTexto.TextoEsquerda(String.Format("{0}{1}",
                                                        "Informações dos Tributos Totais Incidentes (Lei Federal 12.741/2012)",
                                                        valorTributo.ToString("##,##0.00", Belririx.Core.Constante.Constantes.CulturePtBR).PadLeft(QtdeCaracteresPorLinha - "Informações dos Tributos Totais Incidentes (Lei Federal 12.741/2012)".Length)));
            formatadorTexto.LinhaHorizontal();
        }

        private void ImprimirInformacaoComplementar(Venda venda) {
            // InformacoesAdicionais is printed as-is, followed by a rule.
            formatadorTexto.TextoEsquerda(venda.InformacoesAdicionais);
            formatadorTexto.LinhaHorizontal();
        }

        private void ImprimirInformacaoConsulta(DadosImpressaoCupomVenda dadosImpressao) {
            var venda = dadosImpressao.Venda;
            // Indefinido is treated like Homologacao and prints the no-fiscal-value warning. The
            // contingency notice is checked only in other environments, so the two notices never
            // appear together.
            switch(venda.AmbienteEmissao) {
                case AmbienteEmissao.Homologacao:
                case AmbienteEmissao.Indefinido:
                    formatadorTexto.TextoCentralizado("EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL");
                    break;
                default:
                    if (venda.EmissaoEmContingencia) {
                        formatadorTexto.TextoCentralizado("EMITIDA EM CONTINGÊNCIA");
                    }
                    break;
            }
            // The note's number, series and emission time are printed whatever the environment.
            formatadorTexto.TextoCentralizado(String.Format("Número: {0} Série: {1} Emissão: {2}",
                                                            venda.Nota.Numero,
                                                            venda.Nota.Serie,
                                                            venda.Nota.DataHoraEmissao.FormatarDataEHoraParaExibirUsuario()));

            formatadorTexto.AvancarLinha();
            formatadorTexto.TextoCentralizado(String.Format("Consulte pela Chave de Acesso em {0}",
                                              venda.Nota.UrlConsultaSefaz));
            formatadorTexto.AvancarLinha();
            formatadorTexto.TextoCentralizado("CHAVE DE ACESSO");
            formatadorTexto.TextoCentralizado(venda.Nota.Chave.SepararString(" ", 4));
            formatadorTexto.LinhaHorizontal();
        }

        /// <summary>
        /// The identified block is printed when there is a consumer, a highlighted document or a
        /// highlighted email. With only an email, this section prints just the "CONSUMIDOR" heading
        /// and nothing else before the rule.
        /// </summary>
        public void ImprimirCosumidor(Venda venda) {
            var consumidor = venda.Consumidor;
            if(DestinatarioNotaFoiInformado(venda, consumidor)) {
                TextoCentralizado("CONSUMIDOR");
                //Prioridade na inclusão de CPF ou CNPJ na NFC-e ou no Cupom Fiscal:
                //1º CPF/CNPJ digitado no campo CPF/CNPJ na opção destinatário na NFC-e (opção do cliente F5/Consumidor)
                //2º CPF/CNPJ digitado no campo Documento ou destinatário do cupom fiscal (Cadastro de clientes de recebíveis)

                if(venda.DocumentoDestacadoNota.HasValue) {
                    var cpfFormatado = String.Format("CPF/CNPJ: {0}", venda.DocumentoDestacadoNota.FormatarCpfOuCnpjParaExibicao());
                    TextoCentralizado(String.Format("{0}", cpfFormatado));

                    var msg = venda.Nota.MensagemFinal;
                    // Expects a '|' separator after the marker; without one, no note is printed.
                    if(!String.IsNullOrEmpty(msg) && msg.Contains("NOTA MS") && msg.Contains("|")) {
                        // Takes the text between the first and second '|' and trims it. For
                        // example, "NOTA MS| ABC |x" prints "ABC". This note is printed only when
                        // a document is highlighted.
                        var administradoraNotaMs = msg.Split('|')[1].Trim();
                        TextoCentralizado(administradoraNotaMs);
                    }
                }
                
                if(consumidor != null) {
                    // The name is printed only when it has a value. The address line is printed
                    // whenever Endereco is not null, even if some of its parts are empty.
                    if(consumidor.Nome.HasValue())
                        TextoCentralizado(consumidor.Nome);
                    var endereco = consumidor.Endereco;

                    if(endereco != null) {
                        TextoCentralizado(String.Format("{0}, {1}, {2}, {3}-{4}",
                                                        endereco.Logradouro,
                                                        endereco.Numero,
                                                        endereco.Bairro,
                                                        endereco.NomeMunicipio,
                                                        endereco.SiglaUF));
                    }
                }
            }
            //Se não tiver nenhum documento, imprime na nota apenas CONSUMIDOR NÃO IDENTIFICADO
            else {
                TextoCentralizado("CONSUMIDOR NÃO IDENTIFICADO");
            }

            formatadorTexto.LinhaHorizontal();
        }

        /// <summary>
        /// Any one of the three is enough for the sale to count as having an identified recipient.
        /// </summary>
        private static bool DestinatarioNotaFoiInformado(Venda venda, CompConsumidor consumidor) {
            return consumidor != null || venda.DocumentoDestacadoNota.HasValue || !String.IsNullOrEmpty(venda.EmailDestacadoNota);
        }

        private void ImprimirConsultaQrCode(Venda venda, Bitmap qrCode) {
            // The factory builds the QR bitmap from this same URL, so the image and its caption
            // are printed only when the URL is not blank. The protocol line also needs both a
            // protocol object and a non-empty number.
            if(!String.IsNullOrWhiteSpace(venda.Nota.UrlConsultaNFCe)) {
                formatadorTexto.TextoCentralizado("Consulta via leitor de QR Code");
                formatadorTexto.Grafico(qrCode);
                if(venda.Nota.ProtocoloAutorizacao != null) {
                    if(!String.IsNullOrEmpty(venda.Nota.ProtocoloAutorizacao.NumeroProtocolo))
                        ImprimirProtocoloDeAutorizacao(venda.Nota.ProtocoloAutorizacao.NumeroProtocolo, venda.Nota.ProtocoloAutorizacao.DataHoraAutorizacao);
                }
            }
        }

        /// <summary>
        /// The authorization date and time arrive as a string and are printed unchanged after the
        /// protocol number.
        /// </summary>
        private void ImprimirProtocoloDeAutorizacao(string numeroProtocolo, string dataHoraAutorizacao) {
            formatadorTexto.TextoCentralizado(String.Format("Protocolo de Autorização: {0} {1}", numeroProtocolo, dataHoraAutorizacao));
        }
    }
}
