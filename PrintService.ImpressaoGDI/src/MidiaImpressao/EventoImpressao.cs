/*
 * Declares the parameterless delegate type behind the media's NewPage notification.
 */
namespace PrintService.ImpressaoGDI.MidiaImpressao
{
    public class EventoImpressao
    {
        public delegate void NewPageHandler();
    }
}
