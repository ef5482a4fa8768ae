using System;
using PontoDeVenda.Dominio.EmpresaEmissora;

namespace PontoDeVenda.Executor.Servicos.Bloqueios
{
    /// <summary>
    /// Reads the block data the Galnovan synchronization stored with the company.
    /// </summary>
    public class ServicoBloqueios
    {
        private readonly IRepositorioEmpresa repositorioEmpresa;

        public ServicoBloqueios(IRepositorioEmpresa repositorioEmpresa)
        {
            this.repositorioEmpresa = repositorioEmpresa;
        }

        /// <summary>
        /// The stored block data, or null when there is no company or nothing was stored yet.
        /// </summary>
        public DadosBloqueio RetornarDadosBloqueios()
        {
            var empresa = repositorioEmpresa.ObterEmpresa();
            return empresa == null ? null : empresa.DadosBloqueio;
        }

        /// <summary>
        /// Without stored block data the state is blocked: a block date long past and onboarding
        /// not completed.
        /// </summary>
        public DadosBloqueio RetornarDadosBloqueiosOuPadrao()
        {
            return RetornarDadosBloqueios() ?? new DadosBloqueio(false, DateTime.MinValue);
        }
    }
}
