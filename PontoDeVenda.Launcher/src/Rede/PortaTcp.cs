/*
 * Probes whether something on the local machine accepts TCP connections on a given port.
 */
using System;
using System.Net.Sockets;
using System.Reflection;
using log4net;

namespace PontoDeVenda.Launcher.Rede
{
	public class PortaTcp
	{
		private const string Host = "127.0.0.1";
		private readonly int porta;

		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public PortaTcp(int porta)
		{
			this.porta = porta;
		}

		public bool EstahEmUso()
		{
			try
			{
				logger.DebugFormat("Tentando conectar em {0}:{1}.", Host, porta);
				// The constructor connects synchronously; any failure, such as a refused
				// connection, lands in the catch and yields false, while success closes the
				// connection at once.
				var client = new TcpClient(Host, porta);
				client.Close();
				logger.DebugFormat("Conectou com {0}:{1}.", Host, porta);
				return true;
			}
			catch(Exception e)
			{
				logger.Warn(string.Format("Não foi possível conectar com {0}:{1}.", Host, porta), e);
				return false;
			}
		}
	}
}
