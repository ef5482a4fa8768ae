/*
 * Starts and stops the two external programs the launcher depends on: the PDV executable first,
 * then Chrome, with paths read from the CaminhoVarejo and CaminhoChrome app settings. Starting
 * reports each step to a progress sink and ties Chrome's exit to Application.Exit, while stopping
 * closes Chrome before the PDV.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using PontoDeVenda.Launcher.Processos;

namespace PontoDeVenda.Launcher.Gerenciamento
{
	public class GerenciadorProcessosExternos
	{
		private IProcessoWindows pdv;
		private ProcessoChrome chromium;

		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public GerenciadorProcessosExternos()
		{
			pdv = new ProcessoPontoDeVenda(ConfigurationManager.AppSettings["CaminhoVarejo"]);
			chromium = new ProcessoChrome(ConfigurationManager.AppSettings["CaminhoChrome"]);
		}

		public void IniciarProcessos(IGerenciadorProgresso gerenciadorProgresso)
		{
			try
			{
				logger.Debug("Iniciando PDV.");
				gerenciadorProgresso.IniciandoPdv();
				this.pdv.Iniciar();

				logger.Debug("Iniciando Chromium");
				gerenciadorProgresso.IniciandoChrome();
				this.chromium.Iniciar();

				gerenciadorProgresso.SucessoAoIniciar();
				// Registered only after both starts succeed, so closing Chrome ends the
				// application, whose exit handler in Program then calls EncerrarProcessos.
				this.chromium.AoFechar(Application.Exit);
			}
			catch (Exception e)
			{
				logger.Fatal("Não foi possível iniciar o Varejo.", e);
				gerenciadorProgresso.ErroAoIniciar();
			}
		}

		public void EncerrarProcessos()
		{
			try
			{
				logger.Debug("Encerrando Chromium.");
				this.chromium.Encerrar();

				logger.Debug("Encerrando PDV.");
				this.pdv.Encerrar();
			}
			catch (Exception e)
			{
				logger.Fatal("Não foi possível encerrar o Varejo corretamente.", e);
			}
		}
	}
}
