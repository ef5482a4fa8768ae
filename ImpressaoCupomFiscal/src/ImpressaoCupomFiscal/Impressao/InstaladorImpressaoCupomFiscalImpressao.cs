/*
 * Registers the cupom fiscal components in the IoC container: the PDF and thermal generators, the
 * serial printer settings factory and the print data factory. Each interface is mapped to its
 * concrete class, and all four calls pass the same true flag.
 */
using ImpressaoCupomFiscal.Impressao.CupomFiscal;
using ImpressaoCupomFiscal.Impressao.CupomFiscal.PDF;
using ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico;
using ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico.Configuracao;
using PontoDeVenda.Dominio.CupomFiscal.PDF;
using PontoDeVenda.Dominio.CupomFiscal.Termico;
using Varejo.Core.IoC;

namespace ImpressaoCupomFiscal.Impressao
{
    public class InstaladorImpressaoCupomFiscalImpressao : IInstaladorIoC
    {        
        public void Instalar(IContainerIoC container)
        {                        
            container.Registrar<IGeradorCupomFiscalPdf, GeradorCupomFiscalPdf>(true);
            container.Registrar<IGeradorCupomFiscalTermico, GeradorCupomFiscalTermico>(true);
            container.Registrar<IConfiguracaoImpressoraTermicaSerialFactory, ConfiguracaoImpressoraTermicaSerialFactory>(true);
            container.Registrar<IDadosImpressaoCupomFactory, DadosImpressaoCupomFactory>(true);
        }
    }
}
