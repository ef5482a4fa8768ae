/*
 * Whether a job is printed, saved or both; Imprimir is the default.
 */
namespace PrintService.Dominio.Enum
{
    public enum TipoOperacao
    {
        Imprimir,

        Salvar,

        ImprimirESalvar
    }
}
