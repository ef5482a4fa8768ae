/*
 * Card brands with fixed numeric codes; Outros is 99, outside the sequence.
 */
namespace PontoDeVenda.Dominio.Pagamentos.Enums
{
    public enum BandeiraCartao
    {
        Visa = 1,
        Mastercard = 2,
        AmericanExpress = 3,
        Sorocred = 4,
        Outros = 99
    }
}
