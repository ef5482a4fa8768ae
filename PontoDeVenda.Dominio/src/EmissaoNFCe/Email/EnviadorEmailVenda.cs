/*
 * Sends a sale's authorized note by e-mail. The generator builds the message for the cleaned
 * recipient list, and the e-mail service sends it.
 */
using System.Linq;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    /// <summary>
    /// Sends the authorized note of the sale to the given addresses (blank ones are skipped); the
    /// outcome goes back on the command.
    /// </summary>
    internal class EnviadorEmailVenda : IEnviadorEmailVenda
    {
        private readonly IGeradorEmailNFCe geradorEmailNFCe;
        private readonly IServicoEnvioEmail servicoEnvioEmail;

        public EnviadorEmailVenda(IGeradorEmailNFCe geradorEmailNFCe, IServicoEnvioEmail servicoEnvioEmail)
        {
            this.geradorEmailNFCe = geradorEmailNFCe;
            this.servicoEnvioEmail = servicoEnvioEmail;
        }

        public void EnviarEmailParaODestinarioDaVenda(ComandoEnviarEmailComInformacoesVenda comando)
        {
            // Unlike cancellation, only Autorizada passes. The authorization XML must also have
            // been archived, which sets IdArquivoAutorizacao in ArmazenadorNFCe.
            if (comando.Venda.StatusNFCe != StatusNotaConsumidor.Autorizada || !comando.Venda.Nota.IdArquivoAutorizacao.HasValue)
            {
                comando.Resultado.Falha("Somente vendas com a nota autorizada podem ser enviadas por e-mail.");
                return;
            }

            var destinatarios = comando.Destinatarios.Where(d => !string.IsNullOrWhiteSpace(d)).Select(d => d.Trim()).ToList();
            // Enviar reports failure by returning false, which becomes a message pointing at the
            // e-mail configuration. Exceptions are not caught here.
            if (servicoEnvioEmail.Enviar(geradorEmailNFCe.EmailNotaAutorizadaPara(comando.Venda, destinatarios)))
                comando.Resultado.Sucesso();
            else
                comando.Resultado.Falha("Não foi possível enviar o e-mail. Verifique a configuração de e-mail.");
        }
    }
}
