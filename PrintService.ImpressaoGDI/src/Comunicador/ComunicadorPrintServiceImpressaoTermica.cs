/*
 * Sends thermal print requests to a remote print service: Enviar casts the entity to
 * DocumentoImpressaoTermica and passes it, with the host, to the injected
 * IComunicadorPrintService.
 */
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;

namespace PrintService.ImpressaoGDI.Comunicador
{
    internal class ComunicadorPrintServiceImpressaoTermica : IComunicadorImpressora
    {
        #region Atributos

        private readonly IComunicadorPrintService comunicadorPrintService;

        #endregion

        #region Contrutor

        public ComunicadorPrintServiceImpressaoTermica(IComunicadorPrintService comunicadorPrintService)
        {
            this.comunicadorPrintService = comunicadorPrintService;
        }

        #endregion

        #region IComunicadorImpressora

        #region Implementation of IComunicadorImpressora

        /// <summary>
        /// The as cast gives null for any entity that is not a DocumentoImpressaoTermica, and that
        /// null is what gets passed to SolicitarImpressaoTermica.
        /// </summary>
        public void Enviar(PrintService.Dominio.Entidades.EntidadeImpressao documentoImpressaoTermica, string hostPrintService)
        {
            comunicadorPrintService.SolicitarImpressaoTermica(documentoImpressaoTermica as DocumentoImpressaoTermica, hostPrintService);
        }

        #endregion

        #endregion
    }
}
