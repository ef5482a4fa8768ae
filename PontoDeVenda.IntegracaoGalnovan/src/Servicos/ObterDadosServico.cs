/*
 * Gathers the data for a staged migration to the Galnovan integration, where each stage has to
 * finish before the next one starts. ObterFaseDaIntegracao reads the integration repository's
 * completion flags to choose the stage. The caller then asks for that stage's payload: the company
 * with its configuration and certificate first, then small batches of consumers, products, retail
 * transactions and sellers, then sales with their authorization XML. Records that cannot be turned
 * into a payload are marked as integrated, which takes them out of later batches. Stages two and
 * three take the company CNPJ from the general repository.
 */
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.Repositorios;
using PontoDeVenda.Dominio.Arquivamento;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;
using PontoDeVenda.IntegracaoGalnovan.Contratos.Fases;
using PontoDeVenda.IntegracaoGalnovan.Repositorios;
using System;
using System.Linq;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.IntegracaoGalnovan.Servicos
{
    internal class ObterDadosServico : IObterDadosServico
    {
        /// <summary>
        /// Two repositories are used: repositorioIntegracao tracks which entities are still
        /// pending, and repositorio queries domain data directly.
        /// </summary>
        private readonly IRepositorio repositorio;
        private readonly IAmbienteExecucao ambiente;
        private readonly ICompactadorDescompactador descompactador;
        private readonly IRepositorioEntidadeIntegracaoGalnovan repositorioIntegracao;
        private readonly IArmazenadorArquivosCompactados armazenadorArquivos;

        public ObterDadosServico(IRepositorioEntidadeIntegracaoGalnovan repositorioIntegracao, IArmazenadorArquivosCompactados armazenadorArquivos, IRepositorio repositorio, IAmbienteExecucao ambiente, ICompactadorDescompactador descompactador)
        {
            this.repositorioIntegracao = repositorioIntegracao;
            this.armazenadorArquivos = armazenadorArquivos;

            this.repositorio = repositorio;
            this.ambiente = ambiente;
            this.descompactador = descompactador;
        }

        /// <summary>
        /// Checks the stages in order, so a later stage is reported only when every earlier one has
        /// finished. Stage two stays current while any one of its four entity types is still
        /// pending.
        /// </summary>
        public FaseAtual ObterFaseDaIntegracao()
        {
            if (!repositorioIntegracao.TerminouDeIntegrar<PontoDeVenda.Dominio.EmpresaEmissora.Empresa>())
            {
                return FaseAtual.PrimeiraFase;
            }
            else if (
                  !repositorioIntegracao.TerminouDeIntegrar<PontoDeVenda.Dominio.Consumidores.Consumidor>()
                  || !repositorioIntegracao.TerminouDeIntegrar<PontoDeVenda.Dominio.TransacoesVarejo.TransacaoVarejo>()
                  || !repositorioIntegracao.TerminouDeIntegrar<PontoDeVenda.Dominio.Produtos.Produto>()
                  || !repositorioIntegracao.TerminouDeIntegrar<PontoDeVenda.Dominio.Vendedores.Vendedor>()
               )
            {
                return FaseAtual.SegundaFase;
            }
            else if (!repositorioIntegracao.TerminouDeIntegrarVendas())
            {
                return FaseAtual.TerceiraFase;
            }

            return FaseAtual.Completou;
        }

        public PrimeiraFaseDeEnvio ObterDadosParaPrimeiraFaseDeMigração()
        {
            // FirstOrDefault gives null if no company is pending, and that null goes into the view
            // model unchecked.
            var empresa = repositorioIntegracao.ObterEntidades<PontoDeVenda.Dominio.EmpresaEmissora.Empresa>().FirstOrDefault();
            AmbienteEmissao tipoAmbiente = AmbienteEmissao.Producao;

            // A development environment reads the homologation configuration; any other
            // environment reads the production one.
            if (ambiente.EhAmbienteDesenvolvimento)
            {
                tipoAmbiente = AmbienteEmissao.Homologacao;
            }

            var configuracoes = repositorio.BuscarTodos<PontoDeVenda.Dominio.Configuracoes.Entidades.Configuracao>(x => x.TipoAmbiente == tipoAmbiente).FirstOrDefault();

            var certificado = repositorio.BuscarTodos<PontoDeVenda.Dominio.Certificados.Certificado>(x => x.Ativo).FirstOrDefault();
            // With no active certificate or no configuration for the chosen environment, the
            // method returns null instead of building a partial payload.
            if (certificado == null || configuracoes == null)
            {
                return null;
            }

            var arquivo = repositorio.BuscarTodos<Arquivo>(x => x.Id == certificado.IdArquivo).FirstOrDefault();
            // The certificate file is stored compressed, so it is decompressed and then
            // Base64-encoded to send as text with its password.
            byte[] arqCertificado = descompactador.DescompactarArquivo(arquivo.Conteudo);
            string base64Certificado = Convert.ToBase64String(arqCertificado);

            var viewModel = new EmpresaGalnovanViewModel(empresa, configuracoes, base64Certificado, certificado.Senha);

            return new PrimeiraFaseDeEnvio(viewModel);
        }

        public SegundaFaseDeEnvio ObterDadosParaSegundaFaseDeMigração()
        {
            // Every stage-two view model is stamped with the same company CNPJ.
            long empresaCnpj = ObterEmpresaCnpj();

            var consumidores = new System.Collections.Generic.List<ConsumidorGalnovanViewModel>();
            var entidades = repositorioIntegracao.ObterEntidades<PontoDeVenda.Dominio.Consumidores.Consumidor>().Take(20);
            foreach (var entidade in entidades)
            {
                // Consumers without an address, municipality or country are skipped. They are also
                // marked as integrated so they do not keep returning in the first 20 of every
                // batch.
                if (entidade == null || entidade.Endereco == null || entidade.Endereco.Municipio == null || entidade.Endereco.Pais == null)
                {
                    if (entidade != null)
                    {
                        repositorioIntegracao.MarcarEntidadesIntegradas<PontoDeVenda.Dominio.Consumidores.Consumidor>(entidade.Id);
                    }

                    continue;
                }
                consumidores.Add(new ConsumidorGalnovanViewModel(entidade, empresaCnpj));
            }
            // The batches hold at most 100 products and 20 each of consumers, transactions and
            // sellers. The view models for these three are built through Select, so they are
            // created only when the sequence is enumerated.
            var produtos = repositorioIntegracao.ObterEntidades<PontoDeVenda.Dominio.Produtos.Produto>().Take(100).Select(e => new ProdutoGalnovanViewModel(e, empresaCnpj));
            var transacoes = repositorioIntegracao.ObterEntidades<PontoDeVenda.Dominio.TransacoesVarejo.TransacaoVarejo>().Take(20).Select(t => new TransacaoGalnovanViewModel(t, empresaCnpj));
            var vendedores = repositorioIntegracao.ObterEntidades<PontoDeVenda.Dominio.Vendedores.Vendedor>().Take(20).Select(v => new VendedorGalnovanViewModel(v, empresaCnpj));

            return new SegundaFaseDeEnvio(produtos, consumidores, vendedores, transacoes);
        }

        public TerceiraFaseDeEnvio ObterDadosParaTerceiraFaseDeMigração()
        {
            long empresaCnpj = ObterEmpresaCnpj();

            // A sale is eligible only if it is not yet integrated, has an authorization protocol
            // and an archived authorization file, is authorized or issued in contingency, and was
            // finalized on or after the fixed cutoff. At most 100 are taken per call.
            var vendasDesintegradas = repositorioIntegracao.ObterEntidades<Venda>()
                .Where(e => (e.Integrada == false && (e.Nota != null) && (e.Nota.ProtocoloAutorizacao != null) && (e.Nota.IdArquivoAutorizacao.HasValue) && ((e.StatusNFCe == StatusNotaConsumidor.Autorizada) || (e.StatusNFCe == StatusNotaConsumidor.EmitidaEmContingencia)) && (e.DataFinalizacao != null) && (e.DataFinalizacao.Value >= new DateTime(2019, 1, 1)))).Take(100);
            var vendasIntegracao = new System.Collections.Generic.List<VendaGalnovanViewModel>();

            foreach (var venda in vendasDesintegradas)
            {
                var viewModel = ObterVendaGalnovanViewModel(venda, empresaCnpj);
                if (viewModel != null)
                {
                    vendasIntegracao.Add(viewModel);
                }
                else
                {
                    // A sale whose XML cannot be read is marked as integrated, so it leaves the
                    // pending queue rather than being retried.
                    repositorioIntegracao.MarcarEntidadesIntegradas<Venda>(venda.Id);
                }
            }
            return new TerceiraFaseDeEnvio(vendasIntegracao);
        }

        private VendaGalnovanViewModel ObterVendaGalnovanViewModel(Venda venda, long empresaCnpj)
        {
            // Returns null when the archived authorization XML is not found, and the caller treats
            // that as a sale to drop.
            string conteudoXml = armazenadorArquivos.ObterConteudoXml(venda.Nota.IdArquivoAutorizacao.Value);
            if (conteudoXml == null)
            {
                return null;
            }

            // The value 9 in the tpEmis element is replaced with 1 by plain text substitution. Any
            // other form of that element is left as it is.
            conteudoXml = conteudoXml.Replace("<tpEmis>9</tpEmis>", "<tpEmis>1</tpEmis>");

            long? cpfVendedor = null;
            // The seller CPF comes from the first item of the sale that has a seller. It stays
            // null when no item has one.
            var itensDaVendaComVendedor = repositorio.BuscarTodos<Item>(i => ((i.Venda.Id == venda.Id) && (i.Vendedor != null)));
            if ((itensDaVendaComVendedor != null) && (itensDaVendaComVendedor.Count > 0))
            {
                cpfVendedor = itensDaVendaComVendedor.First().Vendedor.Cpf;
            }

            return new VendaGalnovanViewModel(venda.Id, cpfVendedor, empresaCnpj, conteudoXml);
        }

        private long ObterEmpresaCnpj()
        {
            // The predicate matches every company whatever its Integrada flag. At least one
            // company must exist, because with none, reading Cnpj on the null result throws.
            var empresa = repositorio.BuscarTodos<PontoDeVenda.Dominio.EmpresaEmissora.Empresa>(x => x.Integrada || !x.Integrada).FirstOrDefault();
            long empresaCnpj = empresa.Cnpj;

            return empresaCnpj;
        }
    }
}
