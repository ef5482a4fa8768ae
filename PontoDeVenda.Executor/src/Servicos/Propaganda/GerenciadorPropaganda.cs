/*
 * Picks the banner URL for the stored company, switching to a demo address in development, and
 * builds a purchase URL from the same company data. Both public methods read the company from
 * IRepositorioEmpresa on each call. They differ in how they handle a missing company.
 */
using PontoDeVenda.Dominio.EmpresaEmissora;
using Varejo.Core.Propaganda;
using System;
using System.Configuration;
using System.Reflection;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Executor.Servicos.Propaganda
{
    public class GerenciadorPropaganda
    {
        /// <summary>
        /// Both settings are read once, when the type is first used, and are null if the key is
        /// absent from the configuration.
        /// </summary>
        public static readonly string UrlBannerVarejo = ConfigurationManager.AppSettings["UrlBannerVarejo"];
        public static readonly string UrlBannerVarejoDemo = ConfigurationManager.AppSettings["UrlBannerVarejoDemo"];

        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IAmbienteExecucao ambiente;

        public GerenciadorPropaganda(IRepositorioEmpresa repositorioEmpresa, IAmbienteExecucao ambiente)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.ambiente = ambiente;
        }

        public string ObterUrlBanner()
        {
            // The company is fetched on every call, so changes to it show up in the next URL
            // built.
            var empresa = repositorioEmpresa.ObterEmpresa();

            if (empresa == null)
            {
                // A missing company is an error here, unlike ObterUrlCompra, which returns null.
                throw new Exception("Sem empresa");
            }

            var urlEscolhida = UrlBannerVarejo;
            // The development environment gets the demo banner address; every other environment
            // uses the production one.
            if (ambiente.EhAmbienteDesenvolvimento)
            {
                urlEscolhida = UrlBannerVarejoDemo;
            }

            return FormatadorUrl.ParaBanner(urlEscolhida, empresa);
        }

        public UrlCompraResponseModel ObterUrlCompra()
        {
            var empresa = repositorioEmpresa.ObterEmpresa();

            if (empresa == null)
            {
                // Callers must handle a null response when no company is stored.
                return null;
            }

            var informacaoBanner = InformacaoBannerPara(empresa);

            var url = GeradorUrlGalnovan.GerarParaCompra(informacaoBanner);

            return new UrlCompraResponseModel
            {
                Url = url
            };
        }

        /// <summary>
        /// Gathers the same company fields that FormatadorUrl puts in the banner query string.
        /// Estado and Segmento are converted with ToString, and the version comes from the
        /// executing assembly.
        /// </summary>
        private static InformacaoBanner InformacaoBannerPara(Empresa empresa)
        {
            var informacaoBanner = new InformacaoBanner(
                cnpj: empresa.Cnpj,
                uf: empresa.Endereco.Estado.ToString(),
                cidade: empresa.Endereco.Municipio.Codigo,
                email: empresa.Contato.Email,
                nomeContato: empresa.Contato.Nome,
                telefone: empresa.Contato.Telefone,
                celular: empresa.Contato.Celular,
                versao: Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                segmento: empresa.Segmento.ToString(),
                razaoSocial: empresa.RazaoSocial
                );
            return informacaoBanner;
        }
    }

    public class UrlCompraResponseModel
    {
        public string Url { get; set; }
    }
}
