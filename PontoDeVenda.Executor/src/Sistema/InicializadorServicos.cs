/*
 * Starts background services: four run once, in order, on the calling thread, and only then are
 * the recurring ones resolved from the service locator and handed to GerenciadorServicoGenerico
 * with their interval in seconds. The sync interval comes from app settings.
 */
using System;
using System.Configuration;
using PontoDeVenda.Executor.Sistema.Servicos;
using Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder;
using CommonServiceLocator;

namespace PontoDeVenda.Executor.Sistema
{
    public class InicializadorServicos
    {
        /// <summary>
        /// 2.76 h is 165.6 min, so the interval is 2 h 45 min 36 s (9936 s).
        /// </summary>
        private const double IntervaloEmHorasParaGeracaoBackup = 2.76; // 2 hrs e 45 min

        public void Iniciar()
        {
            // An exception in any of these ends Iniciar before any recurring service is started.
            RodarServicoUmaVez<ServicoParaCorrigirValidacaoDoCertificado>();
            RodarServicoUmaVez<ServicoParaInicializarOCnpjDaEmpresa>();
            RodarServicoUmaVez<ServicoParaAgendarNotasEmProcessamento>();
            RodarServicoUmaVez<ServicoParaCorrigirNotasCanceladasAutomaticamenteSemProtocoloDeAutorizacao>();

            RodarServicoACada<ServicoParaAtualizarOffsetHorarioBrasilia>(TimeSpan.FromMinutes(3));
            RodarServicoACada<ServicoParaEnviarEmailsNFCe>(TimeSpan.FromMinutes(5));
            RodarServicoACada<ServicoParaEnviarDadosDeEstatisticas>(TimeSpan.FromHours(1));
            RodarServicoACada<ServicoParaGerarBackup>(TimeSpan.FromHours(IntervaloEmHorasParaGeracaoBackup));
            RodarServicoACada<ServicoParaReenviarNotasEmitidasEmContingencia>(TimeSpan.FromMinutes(7));
            RodarServicoACada<ServicoParaCancelarOuInutilizarVendasQueFalharam>(TimeSpan.FromMinutes(3));

            var tempoEntreSincronizacoes = ConfigurationManager.AppSettings["TempoEntreSincronizacoes"];
            int segundosEntreSincronizacoes;

            // A missing key (null) or a non-integer text falls back to 180 seconds; zero or
            // negative numbers pass through unchanged.
            if (!int.TryParse(tempoEntreSincronizacoes, out segundosEntreSincronizacoes))
                segundosEntreSincronizacoes = 180;

            RodarServicoACada<ServicoParaSincronizacaoGalnovan>(TimeSpan.FromSeconds(segundosEntreSincronizacoes));
        }

        private void RodarServicoUmaVez<T>() where T : class, IServicoGenerico
        {
            var servico = ServiceLocator.Current.GetInstance<T>();
            servico.Executar();
        }

        private void RodarServicoACada<T>(TimeSpan intervalo) where T : class, IServicoGenerico
        {
            var servico = ServiceLocator.Current.GetInstance<T>();
            // The cast truncates fractional seconds.
            new GerenciadorServicoGenerico(servico, (int)intervalo.TotalSeconds);
        }
    }
}
