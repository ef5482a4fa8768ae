/*
 * Contract that renders a sale's fiscal receipt as PDF bytes.
 */
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.CupomFiscal.PDF
{
    public interface IGeradorCupomFiscalPdf
    {
        byte[] GerarPdf(Venda venda);
    }
}
