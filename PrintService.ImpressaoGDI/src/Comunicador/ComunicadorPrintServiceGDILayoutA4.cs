/*
 * Sends GDI print requests to a remote print service instead of a local printer: Enviar casts the
 * entity to DocumentoImpressaoGDI and passes it, with the service address, to the injected
 * IComunicadorPrintService.
 */
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;

namespace PrintService.ImpressaoGDI.Comunicador
{
    internal class ComunicadorPrintServiceGDILayoutA4 : IComunicadorPrintServiceGDI
    {
        #region Atributos

        private readonly IComunicadorPrintService comunicadorPrintService;

        #endregion

        #region Contrutor

        public ComunicadorPrintServiceGDILayoutA4(IComunicadorPrintService comunicadorPrintService)
        {
            this.comunicadorPrintService = comunicadorPrintService;
        }

        #endregion

        #region IComunicadorImpressora

        #region Implementation of IComunicadorImpressora

        /// <summary>
        /// Because of the as cast, an entity that is not a DocumentoImpressaoGDI reaches
        /// SolicitarImpressaoGDI as null.
        /// </summary>
        public void Enviar(PrintService.Dominio.Entidades.EntidadeImpressao entidadeImpressao, string enderecoPrintService)
        {
            comunicadorPrintService.SolicitarImpressaoGDI(entidadeImpressao as DocumentoImpressaoGDI, enderecoPrintService);
        }

        #endregion

        #endregion
    }
}
