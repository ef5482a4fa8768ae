/*
 * Payment kinds with fixed numeric codes, each with a StringValue label used as its display text.
 * The codes are not contiguous (1–5, 10–13, then 98 and 99), so code that loops over them or
 * checks a range must go by the defined members.
 */
using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.Pagamentos.Enums
{
    public enum TipoPagamento
    {
        [StringValue("Dinheiro")]
        Dinheiro = 1,
        [StringValue("Cheque")]
        Cheque = 2,
        [StringValue("Cartão de Crédito")]
        CartaoCredito = 3,
        [StringValue("Cartão de Débito")]
        CartaoDebito = 4,
        [StringValue("Crédito Loja")]
        CreditoLoja = 5,
        [StringValue("Vale Alimentação")]
        ValeAlimentacao = 10,
        [StringValue("Vale Refeição")]
        ValeRefeicao = 11,
        [StringValue("Vale Presente")]
        ValePresente = 12,
        [StringValue("Vale Combustível")]
        ValeCombustivel = 13,
        [StringValue("Desconto")]
        Desconto = 98,
        [StringValue("Outros")]
        Outros = 99
    }
}
