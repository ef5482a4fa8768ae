/*
 * Declares the factory contract that turns a printer type, a sale, the company, logo bytes and the
 * copy and test flags into receipt print data.
 */
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PrintService.Dominio.Configuracao;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal
{
    public interface IDadosImpressaoCupomFactory
    {
        DadosImpressaoCupomVenda Obter(TipoImpressora tipoImpressora, Venda venda, Empresa empresa, bool imprimirViaEstabelecimento, byte[] byteArrayLogoEmpresa, bool ehTesteDeImpressao = false);
    }
}
