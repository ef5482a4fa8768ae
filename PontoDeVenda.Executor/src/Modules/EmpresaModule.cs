/*
 * Exposes company endpoints under the "empresa" path: reading and saving company data, checking
 * the block notice, and reading or uploading the logo. Each route passes a Transacao value, and
 * the save route also passes the EmpresaModel type, which is then read back from the bound model.
 */
using PontoDeVenda.Dominio.Arquivamento;
using Varejo.Nancy.Extensoes;
using PontoDeVenda.Executor.Models.Empresa;
using PontoDeVenda.Executor.Modules.Base;
using PontoDeVenda.Executor.Servicos.Bloqueios;
using PontoDeVenda.Executor.Servicos.EmpresaEmissora;
using PontoDeVenda.Executor.Servicos.Imagens;
using System.Linq;
using Varejo.Nancy.Responses;

namespace PontoDeVenda.Executor.Modules
{
    public class EmpresaModule : VarejoBaseModule
    {
        public EmpresaModule(ServicoEmpresa servicoEmpresa, IServicoImagem servicoImagem, ServicoBloqueios servicoBloqueios) : base("empresa")
        {
            Get["/", Transacao.Sim] = _ =>
            {
                EmpresaModel empresa = servicoEmpresa.ObterEmpresa();

                var dadosBloqueio = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();
                // Both block values are unwrapped with .Value, so a null one throws; the response
                // pairs the company with the block date and onboarding state.
                return ResultadoOperacao.ComBloqueio(empresa, dadosBloqueio.DataBloqueio.Value, dadosBloqueio.OnboardingCompleto.Value);
            };

            Post["/", Transacao.Sim, typeof(EmpresaModel)] = b =>
            {
                EmpresaModel model = (EmpresaModel)b.Model;

                servicoEmpresa.SalvarEmpresa(model);
                return ResultadoOperacao.ComSucesso();
            };

            // Runs without a transaction and returns an empty message with the same block date and
            // onboarding flag.
            Get["/verificarAvisoBloqueio", Transacao.Nao] = _ =>
            {
                var dadosBloqueio = servicoBloqueios.RetornarDadosBloqueiosOuPadrao();
                return ResultadoOperacao.ComAviso("", dadosBloqueio.DataBloqueio.Value, dadosBloqueio.OnboardingCompleto.Value);
            };


            Get["/logo", Transacao.Sim] = _ =>
            {
                Imagem logo = servicoImagem.ObterLogoEmpresa();
                // Returns content and MIME type only when both the image and its file exist;
                // otherwise it returns success with no payload.
                if (logo != null && logo.Arquivo != null)
                    return ResultadoOperacao.ComSucesso(new LogoEmpresaModel { ConteudoArquivo = logo.Arquivo.Conteudo, MimeType = logo.TipoConteudo });

                return ResultadoOperacao.ComSucesso();

            };

            Post["/logo", Transacao.Sim] = _ =>
            {
                // Only the first uploaded file is saved and any others are ignored; with no file
                // the route fails.
                var arquivo = Request.Files.FirstOrDefault();
                if (arquivo != null)
                {
                    servicoEmpresa.SalvarLogoEmpresa(arquivo);
                    return ResultadoOperacao.ComSucesso();
                }
                else
                {
                    return ResultadoOperacao.ComFalha("Nenhum arquivo informado.");
                }
            };
        }
    }
}
