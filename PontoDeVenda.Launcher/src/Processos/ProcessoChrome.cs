/*
 * Launches Chrome in app mode on the local page at port 3579 and keeps the started Process, so it
 * can later be killed or can run a caller's action when it exits.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using log4net;

namespace PontoDeVenda.Launcher.Processos
{
	public class ProcessoChrome : IProcessoWindows
	{
		private readonly string caminhoExecutavel;
		private Process processo;

		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ProcessoChrome(string caminhoExecutavel)
		{
			this.caminhoExecutavel = caminhoExecutavel;
		}

		public void Iniciar()
		{
			logger.Debug("Iniciando processo no Windows.");

			var processInfo = new ProcessStartInfo(caminhoExecutavel);
			processInfo.Arguments = @"--app=http://localhost:3579/#/ --load-and-launch-app=..\..\..\galnovan-extension --start-maximized --disable-save-password-bubble --enable-download-notification --lang=pt-br";
			
			this.processo = Process.Start(processInfo);
			logger.Debug("Processo iniciado com sucesso.");
		}

		public void Encerrar()
		{
			// Null means Iniciar never ran; both cases count as already closed, so calling
			// Encerrar twice does nothing the second time.
			if(this.processo == null || this.processo.HasExited)
			{
				logger.DebugFormat("O Chrome já havia sido encerrado.");
				return;
			}

			logger.DebugFormat("Encerrando o processo '{0}' com Id '{1}'.",
				this.processo.ProcessName, this.processo.Id);

			this.processo.Kill();
			this.processo.WaitForExit();

			logger.DebugFormat("O processo '{0}' com Id '{1}' foi encerrado com sucesso.",
				this.processo.ProcessName, this.processo.Id);
		}

		public void AoFechar(Action acao)
		{
			// Must follow Iniciar, since it uses the stored process; without EnableRaisingEvents
			// the Exited event is not raised.
			this.processo.EnableRaisingEvents = true;
			this.processo.Exited += delegate(object sender, EventArgs args)
			{
				acao();
			};
		}
	}
}
