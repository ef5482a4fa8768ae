/*
 * Tests Venda and CalculadoraDesconto in memory, with no database: discount by percentage or
 * amount, remaining value and change after payments, recalculation when an item is removed, item
 * discounts, and the status changes of the sale's note after rejection, authorization and
 * contingency.
 */
using NUnit.Framework;
using PontoDeVenda.Dominio.Vendas.Calculadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.Tests
{
    [TestFixture]
    public class VendaTestes
    {
        /// <summary>
        /// Builds a homologation sale holding one unit of a product for each value given.
        /// </summary>
        private static Venda VendaCom(params decimal[] valoresItens)
        {
            var venda = new Venda(AmbienteEmissao.Homologacao);
            foreach (var valor in valoresItens)
                venda.AdicionarItem(new Item(venda, new CompProduto { ValorUnitario = valor }, 1, null, null));
            return venda;
        }

        /// <summary>
        /// Each case uses 61 as the base: 10 % gives 6.10, 2.5 in reais gives 2.50, both together
        /// give 6.10 so the percentage wins, and neither gives null.
        /// </summary>
        [TestCase(10.0, null, 6.10)]
        [TestCase(null, 2.5, 2.50)]
        [TestCase(10.0, 2.5, 6.10)]
        [TestCase(null, null, null)]
        public void DescontoEmPercentualOuEmReais(double? percentual, double? reais, double? esperado)
        {
            var desconto = new CalculadoraDesconto().Calcular(61m, (decimal?)percentual, (decimal?)reais);

            Assert.That(desconto, Is.EqualTo((decimal?)esperado));
        }

        [Test]
        public void ValorRestanteETrocoDescontamODesconto()
        {
            // 61 less 6.10 leaves 54.90; 30 on card leaves 24.90 with no change, which stays null
            // rather than zero.
            var venda = VendaCom(10m, 40m, 11m);
            venda.AplicarDesconto(6.10m);
            venda.AdicionarPagamento(new Pagamento(venda, Pagamentos.Enums.TipoPagamento.CartaoCredito, 30m, null));

            Assert.That(venda.CalcularValorRestante(), Is.EqualTo(24.90m));
            Assert.That(venda.ValorTroco, Is.Null);

            // 30 more in cash pays 60 against 54.90, so the change is 5.10.
            venda.AdicionarPagamento(new Pagamento(venda, Pagamentos.Enums.TipoPagamento.Dinheiro, 30m, null));

            Assert.That(venda.CalcularValorRestante(), Is.EqualTo(0m));
            Assert.That(venda.ValorTroco, Is.EqualTo(5.10m));
        }

        [Test]
        public void ExcluirItemDepoisDoDescontoRecalculaTotalETroco()
        {
            var venda = VendaCom(10m, 40m, 11m);
            venda.AplicarDesconto(6.10m);
            venda.AdicionarPagamento(new Pagamento(venda, Pagamentos.Enums.TipoPagamento.Dinheiro, 30m, null));

            // Removing the 40 item gives 21; the discount stays 6.10, leaving 14.90 due, and the
            // 30 paid gives 15.10 change.
            venda.RemoverItem(venda.Itens[1]);

            Assert.That(venda.ValorTotal, Is.EqualTo(21m));
            Assert.That(venda.CalcularValorRestante(), Is.EqualTo(0m));
            Assert.That(venda.ValorTroco, Is.EqualTo(15.10m));
        }

        [Test]
        public void DescontoDoItemEntraNoTotalDaVenda()
        {
            var venda = new Venda(AmbienteEmissao.Homologacao);
            // 3 × 10.005 is 30.015, kept as 30.02, and the item's discount of 2 brings the sale to
            // 28.02.
            venda.AdicionarItem(new Item(venda, new CompProduto { ValorUnitario = 10.005m }, 3, 2m, null));

            Assert.That(venda.Itens[0].CalcularValorTotalSemDesconto(), Is.EqualTo(30.02m));
            Assert.That(venda.ValorTotal, Is.EqualTo(28.02m));
        }

        [Test]
        public void NotaRejeitadaFicaPendenteDeCorrecaoEPodeSerFinalizadaDeNovo()
        {
            var venda = VendaCom(10m);
            venda.Encerrar();
            venda.MarcarNotaComoPendenteDeAcaoDoUsuario();

            Assert.That(venda.Situacao, Is.EqualTo(SituacaoVenda.PendenteCorrecao));
            Assert.That(venda.DeveMostrarMotivoNaoAutorizacao, Is.True);
            Assert.That(venda.PodeFinalizarNovamente(), Is.True);

            // Authorization clears the pending state and locks the sale; DataAutorizacao is
            // expected to hold the clock time written in the string.
            venda.Autorizar("chave", "135000000000001", "2024-05-10T10:00:00-03:00", 1m, "url", "url", null);

            Assert.That(venda.Situacao, Is.EqualTo(SituacaoVenda.Autorizada));
            Assert.That(venda.DeveMostrarMotivoNaoAutorizacao, Is.False);
            Assert.That(venda.PodeSerAlterada(), Is.False);
            Assert.That(venda.DataAutorizacao, Is.EqualTo(new System.DateTime(2024, 5, 10, 10, 0, 0)));
        }

        [Test]
        public void NotaEmContingenciaFicaAgendadaParaReenvio()
        {
            var venda = VendaCom(10m);
            venda.Encerrar();
            // Contingency leaves the sale flagged for automatic re-emission, with no user
            // correction recorded.
            venda.MarcarNotaComoEmitidaEmContingencia("chave", 1m, "url", "url");

            Assert.That(venda.Situacao, Is.EqualTo(SituacaoVenda.EmContingencia));
            Assert.That(venda.ReemitirAutomaticamente, Is.True);
            Assert.That(venda.DeveReemitirNotaEmitidaEmContingencia(), Is.True);
            Assert.That(venda.HouveCorrecaoUsuario(), Is.False);
        }
    }
}
