/*
 * Sends statistics when a company is configured and the last send is old enough. It collects the
 * statistics, serializes them to JSON and hands them to the sender with the URL from the
 * UrlWebServiceRetaguarda app setting. Only after that does it record the send time in a
 * transaction. No exception is caught here, so a failed send leaves the stored date unchanged and
 * the next run checks again.
 */
using System;
using System.Configuration;
using Belririx.Repositorios;
using Newtonsoft.Json;
using PontoDeVenda.Dominio.Estatisticas;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Sincronizacao;
using log4net;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class ServicoParaEnviarDadosDeEstatisticas : ServicoGenericoComEnvioErros
    {
        private readonly IColetorEstatisticas coletorEstatisticas;
        private readonly IEnviadorEstatiscas enviadorEstatisticas;
        private readonly IRepositorioSincronizacao repositorioSincronizacao;
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IUnitOfWorkFactory unitOfWorkFactory;

        public ServicoParaEnviarDadosDeEstatisticas(
            IColetorEstatisticas coletorEstatisticas,
            IEnviadorEstatiscas enviadorEstatisticas,
            IRepositorioSincronizacao repositorioSincronizacao,
            IRepositorioEmpresa repositorioEmpresa,
            IUnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.coletorEstatisticas = coletorEstatisticas;
            this.enviadorEstatisticas = enviadorEstatisticas;
            this.repositorioSincronizacao = repositorioSincronizacao;
            this.repositorioEmpresa = repositorioEmpresa;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override void ExecutarServico()
        {
            using (var unitOfWork = unitOfWorkFactory.Criar())
            {
                if (!DeveEnviarEstatisticas())
                    return;

                var estatisticas = coletorEstatisticas.ColetarEstatisticas();
                // The date is written only after Enviar returns, so it never records a send that
                // threw.
                Enviar(estatisticas);
                unitOfWork.ExecutarEmTransacao(() =>
                {
                    repositorioSincronizacao.AtualizarDataUltimoEnvioEstatisticas(DateTime.Now);
                });
            }
        }

        private bool DeveEnviarEstatisticas()
        {
            var possuiEmpresaConfigurada = repositorioEmpresa.ExisteEmpresaConfigurada();

            if (!possuiEmpresaConfigurada)
                return false;

            var sincronizacao = repositorioSincronizacao.ObterSincronizacao();

            // An Id of zero marks a synchronization record that is not yet stored, so statistics
            // are sent right away without checking the date.
            var sincronizacaoNova = sincronizacao.Id == 0;
            if (sincronizacaoNova)
                return true;

            var dataUltimoEnvioEstatisticas = sincronizacao.DataUltimoEnvioEstatisticas;

            // Compares whole days: if the last send was 8 days ago, its date is before today minus
            // 7, so it sends; if it was exactly 7 days ago, the dates are equal and it waits.
            return dataUltimoEnvioEstatisticas.Date < DateTime.Today.AddDays(-7);
        }

        private void Enviar(Estatisticas estatisticas)
        {
            var jsonEstatisticas = JsonConvert.SerializeObject(estatisticas);
            var urlEnvioEstatisticas = ConfigurationManager.AppSettings["UrlWebServiceRetaguarda"];
            enviadorEstatisticas.Enviar(urlEnvioEstatisticas, jsonEstatisticas);
        }
    }
}
