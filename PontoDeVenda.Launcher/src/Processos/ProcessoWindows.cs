/*
 * Manages every process that matches an executable's file name: starting kills any existing
 * matches before launching one hidden copy, and stopping kills all matches. Matches come from
 * ObterProcessos, which also adds Mono-hosted processes whose command line names the same .exe.
 * The class therefore covers both native processes and managed programs run under Mono.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace PontoDeVenda.Launcher.Processos
{
	public class ProcessoWindows : IProcessoWindows
	{
		private readonly string caminhoExecutavel;

		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ProcessoWindows(string caminhoExecutavel)
		{
			this.caminhoExecutavel = caminhoExecutavel;
		}

		public void Iniciar()
		{
			logger.DebugFormat("Verificando se o processo '{0}' já está executando.", caminhoExecutavel);
			// An existing instance is never reused: it is killed and replaced, so a successful
			// start leaves a freshly launched process.
			if(EstahExecutando())
			{
				logger.Debug("O processo já estava executando. Reiniciando o processo.");
				this.ReiniciarProcesso();
				logger.Debug("Processo reiniciado com sucesso.");
				return;
			}

			logger.Debug("O processo não estava executando. Iniciando novo processo.");
			this.IniciarNovoProcesso();
			logger.Debug("Processo iniciado com sucesso.");
		}

		private void ReiniciarProcesso()
		{
			logger.Debug("Encerrando os processos ques estão executando.");
			this.Encerrar();
			logger.Debug("Todos os processos foram encerrados.");

			logger.DebugFormat("Iniciando novo processo.");
			this.IniciarNovoProcesso();
		}

		private void IniciarNovoProcesso()
		{
			logger.DebugFormat("Criando a confifuração para iniciar o processo '{0}'.", caminhoExecutavel);
			var processInfo = new ProcessStartInfo(caminhoExecutavel) { WindowStyle = ProcessWindowStyle.Hidden };

			logger.Debug("Iniciando processo no Windows.");
			// The returned Process is not kept; Encerrar later finds the processes again by name.
			Process.Start(processInfo);

			logger.Debug("Processo iniciado com sucesso.");
		}

		public void Encerrar()
		{
			var processos = this.ObterProcessos();
			foreach (var processo in processos)
			{
				logger.DebugFormat("Encerrando o processo '{0}' com Id '{1}'.",
					processo.ProcessName, processo.Id);

				processo.Kill();
				// Waiting after each kill makes sure the old instance is gone before
				// ReiniciarProcesso launches the new one.
				processo.WaitForExit();

				logger.DebugFormat("O processo '{0}' com Id '{1}' foi encerrado com sucesso.",
					processo.ProcessName, processo.Id);
			}
		}

		private bool EstahExecutando()
		{
			logger.DebugFormat("Verificando se o processo '{0}' está executando.", caminhoExecutavel);
			var processos = this.ObterProcessos();
			return processos.Any();
		}

		public IEnumerable<Process> ObterProcessos()
		{
			var nomeProcesso = this.NomeProcesso();
			logger.DebugFormat("Obtendo processo com nome '{0}'.", nomeProcesso);
			// Under Mono the other managed programs are named "mono-sgen": their command line names the .exe.
			var processos = Process.GetProcessesByName(nomeProcesso).Concat(Process.GetProcessesByName("mono-sgen").Where(p => p.Id != Process.GetCurrentProcess().Id
				&& File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(nomeProcesso + ".exe"))).ToArray();

			// ToArray above runs the lookups once, so this check and the caller's enumeration
			// share one snapshot.
			if (processos.Length > 0)
			{
				logger.DebugFormat("Existem processos '{0}' sendo executados.", nomeProcesso);
			}
			else
			{
				logger.DebugFormat("Não existem processos '{0}' sendo executados.", nomeProcesso);
			}

			return processos;
		}

		private string NomeProcesso()
		{
			// For example, a path ending in Varejo.exe yields Varejo, the form GetProcessesByName
			// expects, without the extension.
			return Path.GetFileNameWithoutExtension(caminhoExecutavel);
		}
	}
}
