/*
 * Holds everything a receipt layout reads: the sale, the issuing company, the establishment-copy
 * and test flags, and the prebuilt header and QR bitmaps. All fields are readonly and are set once
 * in the constructor. Either bitmap may be null; for example, the header is null when no logo was
 * available.
 */
using System.Drawing;
using PrintService.ImpressaoGDI.Dispositivo;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.EmpresaEmissora;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal {
    public class DadosImpressaoCupomVenda : IDadosImpressaoCupom {
        public readonly Venda Venda;
        public readonly Empresa Empresa;
        public readonly bool ImprimirViaEstabelecimento;
        public readonly bool EhTesteDeImpressao;
        public readonly Bitmap LogoCabecalho;
        public readonly Bitmap QrCode;

        public DadosImpressaoCupomVenda(
            Venda venda, 
            Empresa empresa, 
            bool imprimirViaEstabelecimento, 
            Bitmap logoCabecalho, 
            Bitmap qrCode, 
            bool ehTesteDeImpressao = false
        ) {
            this.Venda = venda;
            this.Empresa = empresa;
            this.ImprimirViaEstabelecimento = imprimirViaEstabelecimento;
            this.EhTesteDeImpressao = ehTesteDeImpressao;
            this.LogoCabecalho = logoCabecalho;
            this.QrCode = qrCode;
        }
    }
}
