using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace RestauradorBases
{
	public class ExecutorRestauracaoBase
	{
		public void RestaurarBase(string nomeArquivoBackup, INotificadorRestauracao notificadorRestauracao)
		{
			var caminho = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PontoDeVenda.Executor.exe");
			// The main application's config is read from its executable in this helper's own
			// directory.
			Configuration configuration = ConfigurationManager.OpenExeConfiguration(caminho);

			string diretorioMySQL = configuration.AppSettings.Settings["LocalInstalacaoMySQL"].Value;
			string executavelMySQL = Path.Combine(diretorioMySQL, Path.DirectorySeparatorChar == '\\' ? "mysql.exe" : "mysql");
			// Double quotes are stripped so the file name cannot close the quoted -e argument
			// early; a null name becomes empty.
			string arquivoSeguro = (nomeArquivoBackup ?? string.Empty).Replace("\"", string.Empty);
			// No port is given, so the client connects as its option files say (the local socket, where
			// root signs in); a port would make it use TCP.
			string argumentos = string.Format("-u root -pSENHA_MYSQL -e \"source {0}\"", arquivoSeguro);
			ProcessStartInfo processStartInfo = new ProcessStartInfo(executavelMySQL, argumentos)
			{
				WindowStyle = ProcessWindowStyle.Hidden
			};
			Process process = Process.Start(processStartInfo);
			// This blocks the calling thread until the client exits, so notification comes after
			// loading ends.
			process.WaitForExit();
			if (process.ExitCode != 0)
				throw new InvalidOperationException(string.Format("{0} terminou com código {1}.", Path.GetFileName(executavelMySQL), process.ExitCode));
			notificadorRestauracao.FinalizouComSucesso();
		}
	}
}
