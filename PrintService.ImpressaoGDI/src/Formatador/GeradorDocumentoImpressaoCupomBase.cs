/*
 * Base for print layouts: a device passes the formatter to Inicializar, whose base version stores
 * it in the protected field, and derived classes write through it in GerarDocumentoParaImpressao.
 * Until then the field is null.
 */
using PrintService.Dominio.Entidades;
using PrintService.ImpressaoGDI.Dispositivo;

namespace PrintService.ImpressaoGDI.Formatador
{
    public abstract class GeradorDocumentoImpressaoCupomBase<TDadosImpressao> : IGeradorDocumentoImpressao<TDadosImpressao>
     where TDadosImpressao : IDadosImpressaoCupom
    {
        protected IFormatadorTextoParaImpressora formatadorTexto;
        public abstract EntidadeImpressao GerarDocumentoParaImpressao(TDadosImpressao dadosImpressao);

        public virtual void Inicializar(IFormatadorTextoParaImpressora formatadorTexto)
        {
            this.formatadorTexto = formatadorTexto;
        }

    }
}
