/*
 * Entry point: configures log4net from the app config and quits at once if another launcher is
 * running. Otherwise it builds the process manager and the main form, then runs the WinForms
 * message loop. An exit hook stops the external programs when the application ends.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using PontoDeVenda.Launcher.Gerenciamento;
using PontoDeVenda.Launcher.Processos;

namespace PontoDeVenda.Launcher
{
	static class Program
	{
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			logger.Debug("Configurando o log4net.");
			XmlConfigurator.Configure();

			logger.Debug("Iniciando o Launcher.");
			var processoLauncher = new ProcessoLauncher();
			if(processoLauncher.EstahExecutando())
			{
				logger.Warn("O launcher já está sendo executado. Encerrando esse processo.");
				return;
			}

			logger.Info("O launcher ainda não estava sendo executado. Iniciando os processos.");
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			var gerenciadorProcessosExternos = new GerenciadorProcessosExternos();

			var formularioMain = new Main(gerenciadorProcessosExternos);

			// Hooked before Application.Run, so it also covers exits triggered by Chrome closing
			// through AoFechar.
			Application.ApplicationExit += delegate(object sender, EventArgs args)
			{
				gerenciadorProcessosExternos.EncerrarProcessos();
			};

			Application.Run(formularioMain);
		}
	}
}
