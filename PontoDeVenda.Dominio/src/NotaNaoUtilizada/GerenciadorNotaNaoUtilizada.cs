/*
 * Builds one data object from the sale's note and the command's reason, and sends it to the
 * authority client. That same object then goes to whichever manager records a successful answer,
 * so the stored record carries exactly the series, number and reason that were sent. A failure the
 * client says not to resend takes the sale off automatic retries.
 */
using System;
using PontoDeVenda.Dominio.Cancelamentos;
using PontoDeVenda.Dominio.Inutilizacoes;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Dominio.NotaNaoUtilizada
{
    /// <summary>
    /// Asks the authority to cancel or void the note of a sale whose number went unused, then
    /// records whichever of the two succeeded. The outcome goes back on the command.
    /// </summary>
    internal class GerenciadorNotaNaoUtilizada : IGerenciadorNotaNaoUtilizada
    {
        private readonly IClienteNotaNaoUtilizada clienteNotaNaoUtilizada;
        private readonly IGerenciadorCancelamento gerenciadorCancelamento;
        private readonly IGerenciadorInutilizacoes gerenciadorInutilizacoes;
        private readonly IRepositorioVendas repositorioVendas;

        public GerenciadorNotaNaoUtilizada(IClienteNotaNaoUtilizada clienteNotaNaoUtilizada, IGerenciadorCancelamento gerenciadorCancelamento,
            IGerenciadorInutilizacoes gerenciadorInutilizacoes, IRepositorioVendas repositorioVendas)
        {
            this.clienteNotaNaoUtilizada = clienteNotaNaoUtilizada;
            this.gerenciadorCancelamento = gerenciadorCancelamento;
            this.gerenciadorInutilizacoes = gerenciadorInutilizacoes;
            this.repositorioVendas = repositorioVendas;
        }

        public void CancelarOuInutilizar(ComandoCancelarOuInutilizarVenda comando)
        {
            var venda = comando.Venda;
            // The note's emission time, series and number must all be set; reading Value on an
            // empty one throws before anything is sent.
            var dados = new DadosNotaNaoUtilizada
            {
                AmbienteEmissao = venda.AmbienteEmissao,
                DataHoraEmissao = venda.Nota.DataHoraEmissao.Value,
                Serie = venda.Nota.Serie.Value,
                Numero = venda.Nota.Numero.Value,
                EmContingencia = venda.EmissaoEmContingencia,
                Motivo = comando.Motivo,
                Chave = venda.Nota.Chave
            };

            var resultado = clienteNotaNaoUtilizada.CancelarOuInutilizar(dados);
            // Set before any branch, so the caller sees the answer even if recording it afterwards
            // fails.
            comando.Resultado = resultado;

            // Cancellation is checked first, and voiding is considered only when no cancellation
            // was requested or it failed. The voiding manager therefore only receives accepted
            // answers from here.
            if (resultado.FoiSolicitadoCancelamento && resultado.DadosCancelamento.Sucesso)
                gerenciadorCancelamento.CancelarVendaComNumeracaoNaoUtilizada(venda, dados, resultado);
            else if (resultado.FoiSolicitadaInutilizacao && resultado.DadosInutilizacao.Sucesso)
                gerenciadorInutilizacoes.GerarInutilizacaoParaNumeracaoNaoUtilizada(venda, dados, resultado.DadosInutilizacao);
            else if (!resultado.DeveReenviar)
            {
                // Nothing more to try automatically: the sale waits for the user.
                venda.TentarCancelarOuInutilizarAutomaticamente = false;
                // When the answer says to resend, nothing is saved, and the sale keeps its retry
                // flag for a later attempt.
                repositorioVendas.Salvar(venda);
            }
        }

        /// <summary>
        /// Private data carrier; the managers only see it through IDadosNotaNaoUtilizada.
        /// </summary>
        private class DadosNotaNaoUtilizada : IDadosNotaNaoUtilizada
        {
            public AmbienteEmissao AmbienteEmissao { get; set; }
            public DateTime DataHoraEmissao { get; set; }
            public int Serie { get; set; }
            public int Numero { get; set; }
            public bool EmContingencia { get; set; }
            public string Motivo { get; set; }
            public string Chave { get; set; }
        }
    }
}
