/*
 * Horizontal alignment of printed content; Esquerda is 0 and the default.
 */
namespace PrintService.Dominio.Enum
{
    public enum AlinhamentoConteudoImpressao
    {
        Esquerda,

        Centro,

        Direita
    }
}
