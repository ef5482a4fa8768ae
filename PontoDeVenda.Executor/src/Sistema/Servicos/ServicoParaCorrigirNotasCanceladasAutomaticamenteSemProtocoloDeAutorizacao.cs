/*
 * Repairs sales that were cancelled automatically without a stored authorization protocol. For
 * each sale from the repository, it queries the tax authority through IConsultaNotaAutorizadaSefaz
 * and passes the result to IAtualizadorVenda. No unit of work is opened here, and each sale is
 * handled on its own.
 */
using log4net;
using PontoDeVenda.Dominio.ConsultaNFCe;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using PontoDeVenda.Dominio.Vendas.Finalizacao;
using System;
using System.Reflection;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class ServicoParaCorrigirNotasCanceladasAutomaticamenteSemProtocoloDeAutorizacao : ServicoGenericoComEnvioErros
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IRepositorioVendaCanceladaSemProtocoloDeAutorizacao repositorio;
        private readonly IConsultaNotaAutorizadaSefaz transmissorConsultaNotaSefaz;
        private readonly IAtualizadorVenda atualizador;

        public ServicoParaCorrigirNotasCanceladasAutomaticamenteSemProtocoloDeAutorizacao(IRepositorioVendaCanceladaSemProtocoloDeAutorizacao repositorio,
                                                                                          IConsultaNotaAutorizadaSefaz transmissorConsultaNotaSefaz,
                                                                                          IAtualizadorVenda atualizador)
        {
            this.repositorio = repositorio;
            this.transmissorConsultaNotaSefaz = transmissorConsultaNotaSefaz;
            this.atualizador = atualizador;
        }

        protected override void ExecutarServico()
        {
            var vendas = this.repositorio.Buscar();
            foreach(var venda in vendas)
            {
                try
                {
                    logger.Info(string.Format("Atualizando dados de autorização da venda {0}.", venda));
                    // The authority's answer must be fetched before the update, because
                    // AtualizarAutorizacao takes that result as its input.
                    var resultadoDaConsultaNaSefaz = this.transmissorConsultaNotaSefaz.Consultar(venda);
                    this.atualizador.AtualizarAutorizacao(venda, resultadoDaConsultaNaSefaz);
                }
                catch(Exception ex)
                {
                    // Unlike the cancellation job, an error here is only logged and not sent
                    // through EnviarErro, and the loop goes on to the next sale.
                    logger.Error(string.Format("Ocorreu um erro ao atualizar os dados de autorização da venda {0}.", venda), ex);
                }
            }
        }
    }
}
