/*
 * Prints by copying the document file to the path given as the queue name. Any failure is logged
 * and swallowed, and tray printing is refused.
 */
using System.Reflection;
using log4net;
using PrintService.Dominio.Servico;

namespace PrintService.Impressao.Impressao
{
    public class EnviadorImpressaoEmFilaDeImpressao : IEnviadorImpressao
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void EnviarImpressao(string caminhoDocumento, string nomeDaFilaDeImpressao)
        {
            try
            {
                // File.Copy does not overwrite, so an existing destination file, a missing source
                // or an unreachable path raises an exception that is logged and swallowed, and
                // callers never learn of the failure.
                System.IO.File.Copy(caminhoDocumento, nomeDaFilaDeImpressao);
            }
            catch (System.Exception e)
            {
                logger.ErrorFormat("Houve erro ao imprimir o documento {0} na fila de impressão {1}. Erro: {2}",
                    caminhoDocumento, nomeDaFilaDeImpressao, e);
            }
        }

        /// <summary>
        /// Tray selection is unsupported here and always throws.
        /// </summary>
        public void EnviarImpressaoParaBandeja(string caminhoDocumento, string nomeImpressora, string bandeja)
        {
            var msg = "A configuração/integração para impressão atual deseja imprimir em a bandeja {0}, porém este tipo de impressão não tem suporte a bandejas";
            throw new System.NotSupportedException(string.Format(msg, bandeja));
        }
    }
}
