/*
 * Copies the configured company's CNPJ into the static Empresa.CnpjConfigurado, which is state
 * shared across the process. When no company is configured, the static value is left as it was.
 * Any exception is logged and not rethrown. Unlike the other services here, it opens no unit of
 * work.
 */
using Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder;
using log4net;
using PontoDeVenda.Dominio.EmpresaEmissora;
using System;
using System.Reflection;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
	public class ServicoParaInicializarOCnpjDaEmpresa : IServicoGenerico
	{
		private readonly IRepositorioEmpresa repositorioEmpresa;
		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ServicoParaInicializarOCnpjDaEmpresa(IRepositorioEmpresa repositorioEmpresa)
		{
			this.repositorioEmpresa = repositorioEmpresa;
		}

		public void Executar()
		{
			try
			{
				if (repositorioEmpresa.ExisteEmpresaConfigurada())
				{
					var empresa = repositorioEmpresa.ObterEmpresa();

					Empresa.CnpjConfigurado = empresa.Cnpj;
				}
			}
			catch (Exception ex)
			{
				logger.Error("Não foi possível carregar o CNPJ da empresa.", ex);
			}
		}
	}
}
