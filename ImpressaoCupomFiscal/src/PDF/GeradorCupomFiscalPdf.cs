/*
 * Produces an A4 PDF of a sale's fiscal receipt. GerarPdf registers LayoutCupomFiscalPdf as the A4
 * PDF layout and obtains a generator typed to DadosImpressaoCupomVenda. It then loads the company
 * and the optional company logo from the repositories and asks the factory for PDFA4 print data
 * without the establishment copy. That data is passed to the generator. Any exception is logged
 * and the method returns null, so callers must treat null as a failed generation.
 */
using ImpressaoCupomFiscal.Impressao.CupomFiscal;
using log4net;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.CupomFiscal.PDF;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PrintService.Dominio.Configuracao;
using PrintService.ImpressaoGDI.Dispositivo;
using PrintService.ImpressaoGDI.Formatador;
using System;
using System.Reflection;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.PDF {
    class GeradorCupomFiscalPdf : IGeradorCupomFiscalPdf {

        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioImagem repositorioImagem;
        private readonly IDadosImpressaoCupomFactory dadosImpressaoCupomFactory;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public GeradorCupomFiscalPdf(
            IRepositorioEmpresa repositorioEmpresa, 
            IRepositorioImagem repositorioImagem, 
            IDadosImpressaoCupomFactory dadosImpressaoCupomFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioImagem = repositorioImagem;
            this.dadosImpressaoCupomFactory = dadosImpressaoCupomFactory;
        }

        public byte[] GerarPdf(Venda venda)
        {
            try
            {
                // The layout is registered on every call, before the generator is requested.
                ArmazemLayoutsDeImpressao<DadosImpressaoCupomVenda>.RegistrarLayoutPDFA4(new LayoutCupomFiscalPdf());

                logger.InfoFormat("Iniciando geração de PDF para a venda {0}", venda);
                ImpressoraCupomFactory impressoraCupomFactory = new ImpressoraCupomFactory();
                GeradorPdfCupomBase<DadosImpressaoCupomVenda> gerador = impressoraCupomFactory.GeracaoPDF().GeradorPDF<DadosImpressaoCupomVenda>(100);

                Empresa empresa = repositorioEmpresa.ObterEmpresa();

                var imagemLogoEmpresa = repositorioImagem.ObterLogoEmpresa();
                // When there is no logo record, the bytes are null and the factory builds a header
                // with only the NFC-e logo.
                byte[] logoContribuinte = imagemLogoEmpresa != null ? imagemLogoEmpresa.Arquivo.Conteudo : null;

                // The establishment-copy flag is always false here, and the test flag keeps its
                // default.
                DadosImpressaoCupomVenda dadosCupomA4 = dadosImpressaoCupomFactory.Obter(TipoImpressora.PDFA4, venda, empresa, false, logoContribuinte);
                var pdfConteudo = gerador.GerarPDF(dadosCupomA4);

                logger.Info("Geração de PDF concluída com sucesso.");

                return pdfConteudo;
            }
            catch (Exception ex)
            {
                logger.Error("Ocorreu um erro ao gerar o cupom fiscal em PDF", ex);
                // Failures reach the caller only as a null byte array; the details are in the log.
                return null;
            }
        }
        
    }
}
