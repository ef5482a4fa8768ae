/*
 * Contract that queries the authorized note for a sale and returns an IResultadoVenda. It carries
 * an Obsolete attribute whose message says not to use it.
 */
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.ConsultaNFCe
{
    [System.Obsolete("Não utilizar essa classe. Verificar o TODO em ServicoParaCorrigirNotasCanceladasAutomaticamenteSemProtocoloDeAutorizacao")]
    public interface IConsultaNotaAutorizadaSefaz
    {
        IResultadoVenda Consultar(Venda venda);
    }
}
