/*
 * Installs PoliticaCertificados as the process-wide ServicePointManager certificate policy.
 */
using System.Net;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class ServicoParaCorrigirValidacaoDoCertificado : ServicoGenericoComEnvioErros
    {
        protected override void ExecutarServico()
        {
            // This setting is global, so it affects every later HTTPS connection made through
            // ServicePointManager.
            ServicePointManager.CertificatePolicy = new PoliticaCertificados();
        }
    }
}
