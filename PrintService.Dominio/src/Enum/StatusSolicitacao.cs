/*
 * Outcome of a request; Sucesso is 0, so unset values read as success.
 */
namespace PrintService.Dominio.Enum
{
    public enum StatusSolicitacao
    {
        Sucesso,

        Falha
    }
}
