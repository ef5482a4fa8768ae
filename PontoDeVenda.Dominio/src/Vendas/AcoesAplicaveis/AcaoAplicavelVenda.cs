/*
 * Actions that can be offered for a sale, numbered from 1; CancelarOuInutilizar is separate from
 * Cancelar.
 */
namespace PontoDeVenda.Dominio.Vendas.AcoesAplicaveis
{
    public enum AcaoAplicavelVenda
    {
        Editar = 1,
        Reenviar = 2,
        Cancelar = 3,
        CancelarOuInutilizar = 4,
        Imprimir = 5,
        Email = 6,
        Pdf = 7,
        Xml = 8
    }
}
