/*
 * Keeps, for each data type, one print layout and one PDF layout that the device classes fetch,
 * initialize and return. The slots are static on a generic class, so each closed type
 * TDadosImpressao has its own pair, shared by every caller. Registering a layout replaces whatever
 * the slot held. Constructing an instance fills both slots with placeholders that throw when used,
 * which also wipes any layout registered earlier; before any registration or construction, both
 * properties are null.
 */
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.Formatador;
using System;

namespace PrintService.ImpressaoGDI.Dispositivo
{
    public class ArmazemLayoutsDeImpressao<TDadosImpressao> where TDadosImpressao : IDadosImpressaoCupom
    {
        /// <summary>
        /// Creating an instance after registering real layouts replaces them with the throwing
        /// placeholders, so construction has to come first.
        /// </summary>
        public ArmazemLayoutsDeImpressao()
        {
            RegistrarLayoutImpressao(new ImpressoraNaoPresenteNoArmazem<TDadosImpressao>());
            RegistrarLayoutPDFA4(new GeradorPDFNaoPresenteNoArmazem<TDadosImpressao>("PDF"));
        }

        public static void RegistrarLayoutPDFA4(GeradorPdfCupomBase<TDadosImpressao> impressoraCupomLayoutA4)
        {
            GeradorPDFLayoutA4 = impressoraCupomLayoutA4;
        }

        public static void RegistrarLayoutImpressao(GeradorDocumentoImpressaoCupomBase<TDadosImpressao> layoutImpressao)
        {
            LayoutImpressao = layoutImpressao;
        }


        public static GeradorDocumentoImpressaoCupomBase<TDadosImpressao> LayoutImpressao { get; private set; }

        public static GeradorPdfCupomBase<TDadosImpressao> GeradorPDFLayoutA4 { get; private set; }

        /// <summary>
        /// Placeholder that makes a missing print layout fail with a clear message on Inicializar
        /// or GerarDocumentoParaImpressao instead of a null reference; the return after the throw
        /// is never reached.
        /// </summary>
        private class ImpressoraNaoPresenteNoArmazem<T1> : GeradorDocumentoImpressaoCupomBase<T1> where T1 : IDadosImpressaoCupom
        {
            public override EntidadeImpressao GerarDocumentoParaImpressao(T1 dadosCupom)
            {
                LancarExcecaoDeImpressoraNaoPresenteNoArmazem();
                return null;
            }

            public override void Inicializar(IFormatadorTextoParaImpressora formatadorTexto)
            {
                LancarExcecaoDeImpressoraNaoPresenteNoArmazem();
            }

            private void LancarExcecaoDeImpressoraNaoPresenteNoArmazem()
            {
                throw new Exception("Layout de impressão não registrado no armazem para a impressora");
            }
        }

        /// <summary>
        /// PDF counterpart of the placeholder above; the description it receives is put into the
        /// exception message, and the constructor of the store passes the literal "PDF".
        /// </summary>
        private class GeradorPDFNaoPresenteNoArmazem<T1> : GeradorPdfCupomBase<T1>
            where T1 : IDadosImpressaoCupom
        {
            private readonly string descricao;

            public GeradorPDFNaoPresenteNoArmazem(string descricao)
            {
                this.descricao = descricao;
            }

            public override void Inicializar(IFormatadorTextoParaPDF formatadorTexto)
            {
                LancarExcecaoDeImpressoraNaoPresenteNoArmazem();
            }

            private void LancarExcecaoDeImpressoraNaoPresenteNoArmazem()
            {
                throw new Exception(string.Format("Impressora para layout '{0}' não registrada no armazem", descricao));
            }

            public override byte[] GerarPDF(T1 dadosImpressao)
            {
                LancarExcecaoDeImpressoraNaoPresenteNoArmazem();
                return null;
            }
        }
    }
}
