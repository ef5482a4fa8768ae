/*
 * Application editions, free and paid; VarejoGratuito is the default value 0.
 */
namespace PontoDeVenda.Dominio.Estatisticas
{
    public enum Aplicacao
    {
        VarejoGratuito,
        VarejoPago
    }

}
