/*
 * Moves local point-of-sale data to the remote service in phases and reports on its progress.
 * Integrar asks IObterDadosServico for the current phase, sends that phase's data through
 * IServicoEnvioDadosGalnovan and, after each accepted send, marks the record integrated through
 * the repository, so one call handles at most one phase. AtualizarMetricas builds
 * integrated-versus-total counts per entity type and posts them in one call. ConsultarBloqueio
 * fetches blocking data for the company's CNPJ and saves it inside a unit of work. Both of these
 * return without doing anything when no company CNPJ is found.
 */
using Belririx.NHibernate;
using PontoDeVenda.Dominio.Consumidores;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Produtos;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendedores;
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;
using PontoDeVenda.IntegracaoGalnovan.Envio;
using PontoDeVenda.IntegracaoGalnovan.Repositorios;
using System;
using System.Linq;
using System.Reflection;
using Belririx.Repositorios;

namespace PontoDeVenda.IntegracaoGalnovan.Servicos
{
    internal class ServicoIntegracaoGalnovan : IServicoIntegracaoGalnovan
    {
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        private readonly IObterDadosServico obterDadosServico;

        private readonly IServicoEnvioDadosGalnovan servicoEnvioDadosGalnovan;
        
        private readonly IRepositorioEntidadeIntegracaoGalnovan repositorio;
        
        /// <summary>
        /// Used only by ConsultarBloqueio, to wrap the save in a transaction.
        /// </summary>
        private readonly IUnitOfWorkFactory uowFactory;

        public ServicoIntegracaoGalnovan(IObterDadosServico obterDadosServico,
            IServicoEnvioDadosGalnovan servicoEnvioDadosGalnovan,
            IRepositorioEntidadeIntegracaoGalnovan entidadeIntegracaoGalnovan,
            IUnitOfWorkFactory uowFactory)
        {
            this.obterDadosServico = obterDadosServico;
            this.servicoEnvioDadosGalnovan = servicoEnvioDadosGalnovan;
            this.repositorio = entidadeIntegracaoGalnovan;
            this.uowFactory = uowFactory;
        }

        public void AtualizarMetricas()
        {
            var cnpjEmpresa = this.repositorio.ObterCnpjEmpresa();
            // Without a company CNPJ there is nothing to label the metrics with, so nothing is
            // sent.
            if (cnpjEmpresa == null)
                return;

            var metricas = new MetricasViewModel(cnpjEmpresa.Value);

            // The company metric uses a fixed total of one instead of a row count, so a single
            // integrated company reports 1 of 1.
            var minimoRegistros = 1;

            var empresasIntegradas = (int)this.repositorio.Contar<Empresa>(x => x.Integrada);
            metricas.AdicionarMetrica(TipoMetrica.MetricaEmpresa, empresasIntegradas, minimoRegistros);

            // Each pair counts all rows, then the rows with Integrada true; for example, 50
            // products with 40 sent gives AdicionarMetrica(MetricaProduto, 40, 50). The long
            // counts are cast to int.
            int produtosTotais = (int)this.repositorio.Contar<Produto>();
            int produtosIntegrados = (int)this.repositorio.Contar<Produto>(x => x.Integrada);
            metricas.AdicionarMetrica(TipoMetrica.MetricaProduto, produtosIntegrados, produtosTotais);

            int consumidoresTotais = (int)this.repositorio.Contar<Consumidor>();
            int consumidoresIntegrados = (int)this.repositorio.Contar<Consumidor>(x => x.Integrada);
            metricas.AdicionarMetrica(TipoMetrica.MetricaConsumidor, consumidoresIntegrados, consumidoresTotais);

            int transacoesTotais = (int)this.repositorio.Contar<TransacaoVarejo>();
            int transacoesIntegradas = (int)this.repositorio.Contar<TransacaoVarejo>(x => x.Integrada);
            metricas.AdicionarMetrica(TipoMetrica.MetricaTransacao, transacoesIntegradas, transacoesTotais);

            int vendedoresTotais = (int)this.repositorio.Contar<Vendedor>();
            int vendedoresIntegrados = (int)this.repositorio.Contar<Vendedor>(x => x.Integrada);
            metricas.AdicionarMetrica(TipoMetrica.MetricaVendedor, vendedoresIntegrados, vendedoresTotais);

            // The sales total counts only sales that meet this filter, sent or not, while the
            // integrated count below takes every sale with Integrada true.
            var vendasTotais = this.repositorio.Contar<Venda>(e =>
                e.Nota != null && e.Nota.ProtocoloAutorizacao != null && e.Nota.IdArquivoAutorizacao != null &&
                ((int)e.StatusNFCe == 1 || (int)e.StatusNFCe == 3) && e.DataFinalizacao != null &&
                e.DataFinalizacao.Value >= new DateTime(2019, 1, 1));
            var vendasIntegradas = (int)this.repositorio.Contar<Venda>(x => x.Integrada);

            metricas.AdicionarMetrica(TipoMetrica.MetricaVenda, vendasIntegradas, (int)vendasTotais);
            
            // A single post carries all six metrics.
            this.servicoEnvioDadosGalnovan.EnviarMetrica(metricas);
        }

        public void ConsultarBloqueio()
        {
            var cnpjEmpresa = this.repositorio.ObterCnpjEmpresa();
            if (cnpjEmpresa == null)
                return;
            
            // A null answer leaves the stored blocking data untouched.
            var dadosBloqueio = this.servicoEnvioDadosGalnovan.ObterDadosBloqueio(cnpjEmpresa.Value);
            if (dadosBloqueio != null)
            {
                // The save runs in a transaction of its own unit of work, which is disposed when
                // the block ends.
                using (var uow = this.uowFactory.Criar())
                {
                    uow.ExecutarEmTransacao(() =>
                    {
                        this.repositorio.SalvarDadosBloqueio(dadosBloqueio.OnboardingCompleto, dadosBloqueio.DataBloqueio);
                    });
                }
            }
        }

        public bool EmpresaSat()
            => this.repositorio.EmpresaSat();


        public void Integrar()
        {
            try
            {
                // Only the phase returned here is processed in this call; later phases wait for
                // later calls.
                var fase = this.obterDadosServico.ObterFaseDaIntegracao();

                logger.InfoFormat($"Iniciando sincronização da fase {fase.ToString()}");
                
                switch (fase)
                {
                    case FaseAtual.PrimeiraFase:
                        {
                            var dados = this.obterDadosServico.ObterDadosParaPrimeiraFaseDeMigração();
                            // No first-phase data means nothing is sent and nothing is marked.
                            if (dados == null)
                                return;

                            // If the company send is rejected, the method returns without marking
                            // anything, so the company stays pending.
                            if (!this.servicoEnvioDadosGalnovan.Enviar(dados.Empresa))
                                return;

                            // After one accepted send, every pending company is marked, not only
                            // dados.Empresa.
                            var empresas = this.repositorio.ObterEntidades<Empresa>();

                            foreach (var empresa in empresas)
                                this.repositorio.MarcarEntidadesIntegradas<Empresa>(empresa.Id);

                            break;
                        }

                    case FaseAtual.SegundaFase:
                        {
                            var dados = this.obterDadosServico.ObterDadosParaSegundaFaseDeMigração();

                            // Consumers, products, transactions and sellers go in this order. The
                            // first rejected send returns from Integrar and leaves that record and
                            // every later one unmarked, including the records in lists not yet
                            // reached.
                            logger.InfoFormat($"Sincronizando {dados.Consumidores.Count()} consumidores!");
                            foreach (var consumidor in dados.Consumidores)
                            {
                                if (!this.servicoEnvioDadosGalnovan.Enviar(consumidor))
                                    return;

                                // Marking right after each accepted send keeps records that were
                                // already accepted marked, even if a later send fails.
                                this.repositorio.MarcarEntidadesIntegradas<Consumidor>(consumidor.IdEntidade);
                            }

                            logger.InfoFormat($"Sincronizando {dados.Produtos.Count()} produtos!");
                            foreach (var produto in dados.Produtos)
                            {
                                if (!this.servicoEnvioDadosGalnovan.Enviar(produto))
                                    return;

                                this.repositorio.MarcarEntidadesIntegradas<Produto>(produto.IdEntidade);
                            }

                            logger.InfoFormat($"Sincronizando {dados.Transacoes.Count()} transações!");
                            foreach (var transacoes in dados.Transacoes)
                            {
                                if (!this.servicoEnvioDadosGalnovan.Enviar(transacoes))
                                    return;

                                this.repositorio.MarcarEntidadesIntegradas<TransacaoVarejo>(transacoes.IdEntidade);
                            }

                            logger.InfoFormat($"Sincronizando {dados.Vendedores.Count()} vendedores!");
                            foreach (var vendedores in dados.Vendedores)
                            {
                                if (!this.servicoEnvioDadosGalnovan.Enviar(vendedores))
                                    return;

                                this.repositorio.MarcarEntidadesIntegradas<Vendedor>(vendedores.IdEntidade);
                            }

                            break;
                        }

                    case FaseAtual.TerceiraFase:
                        {
                            var dados = this.obterDadosServico.ObterDadosParaTerceiraFaseDeMigração();

                            // Same send-then-mark pattern as the second phase, stopping at the
                            // first rejected sale.
                            logger.InfoFormat($"Sincronizando {dados.Vendas.Count()} vendas!");
                            foreach (var venda in dados.Vendas)
                            {
                                if (!this.servicoEnvioDadosGalnovan.Enviar(venda))
                                    return;

                                this.repositorio.MarcarEntidadesIntegradas<Venda>(venda.IdEntidade);
                            }

                            break;
                        }

                    // Completou, or any other value, ends the call without sending anything.
                    default:
                        logger.InfoFormat($"Sincronizando concluída!");
                        return;
                }
            }
            catch (Exception ex)
            {
                // Any exception, from fetching, sending or marking, is logged and rethrown.
                // Records marked before it stay marked, since each mark is its own update.
                logger.Error("Erro ao sincronizar.", ex);
                throw;
            }
        }
    }
}
