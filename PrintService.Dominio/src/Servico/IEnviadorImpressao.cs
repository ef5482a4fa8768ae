/*
 * Sends a document at a given path to a printer by name, or to a specific tray.
 */
namespace PrintService.Dominio.Servico
{
    public interface IEnviadorImpressao
    {
        void EnviarImpressao(string caminhoDocumento, string nomeImpressora);

        void EnviarImpressaoParaBandeja(string caminhoDocumento, string nomeImpressora, string bandeja);
    }
}
