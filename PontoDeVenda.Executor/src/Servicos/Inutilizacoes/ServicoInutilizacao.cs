/*
 * Exposes paging through Inutilizacao records and requesting a new one for a series and number
 * range. Each public method logs the request and delegates to IGerenciadorInutilizacoes. The
 * returned entities are mapped into response models by one shared mapper, so list entries and
 * single results have the same shape.
 */
using System.Linq;
using log4net;
using PontoDeVenda.Dominio.Inutilizacoes;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Executor.Models.Inutilizacoes;
using System.Reflection;
using PontoDeVenda.Dominio.Inutilizacoes.Entidades;
using Varejo.BancoDados;

namespace PontoDeVenda.Executor.Servicos.Inutilizacoes
{
    public class ServicoInutilizacao
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IGerenciadorMetricas gerenciadorMetricas;
        private readonly IGerenciadorInutilizacoes gerenciadorInutilizacoes;

        public ServicoInutilizacao(IGerenciadorInutilizacoes gerenciadorInutilizacoes, IGerenciadorMetricas gerenciadorMetricas)
        {
            this.gerenciadorMetricas = gerenciadorMetricas;
            this.gerenciadorInutilizacoes = gerenciadorInutilizacoes;
        }

        public BuscarInutilizacoesResponseModel BuscarInutilizacoes(BuscarInutilizacoesRequestModel model)
        {
            logger.DebugFormat("Requisição para buscar inutilizações. {0}", model);

            // Pagina and QuantidadeRegistrosPorPagina are nullable. Calling .Value throws
            // InvalidOperationException when either is missing, because no default is applied
            // here.
            ResultadoConsultaPaginada<Inutilizacao> resultado = gerenciadorInutilizacoes.BuscarInutilizacoesPaginadas(model.Pagina.Value, model.QuantidadeRegistrosPorPagina.Value);

            logger.DebugFormat("Retornando resultado da busca como response model. Resultado: {0}", resultado);

            // TotalRegistros is the count across all pages, while Inutilizacoes holds only the
            // requested page's records.
            return new BuscarInutilizacoesResponseModel
            {
                TotalRegistros = resultado.TotalRegistros,
                Inutilizacoes = resultado.Registros.Select(CriarInutilizacaoResponseModel).ToArray()
            };
        }

        public InutilizacaoResponseModel InutilizarNumeracao(InutilizarNumeracaoRequestModel model)
        {
            logger.DebugFormat("Requisição para inutilizar uma numeração. {0}", model);
            
            // Motivo is passed as it arrives. Serie and both range ends must be set, or .Value
            // throws before the manager is called.
            Inutilizacao inutilizacao = gerenciadorInutilizacoes.InutilizarNumeracao(
                model.Motivo, 
                model.Serie.Value, 
                model.NumeracaoInicio.Value, 
                model.NumeracaoFim.Value);

            logger.DebugFormat("Pedido de inutilização  finalizado. Retornando response model. Inutilização: {0}.", inutilizacao);

            return CriarInutilizacaoResponseModel(inutilizacao);
        }

        /// <summary>
        /// Copies each entity field one to one, including the homologation flag and its failure
        /// reason.
        /// </summary>
        private static InutilizacaoResponseModel CriarInutilizacaoResponseModel(Inutilizacao inutilizacao)
        {
            return new InutilizacaoResponseModel
            {
                Id = inutilizacao.Id,
                Homologada = inutilizacao.Homologada,
                Motivo = inutilizacao.Motivo,
                MotivoFalhaHomologacao = inutilizacao.MotivoFalhaHomologacao,
                NumeracaoFim = inutilizacao.NumeracaoFim,
                NumeracaoInicio = inutilizacao.NumeracaoInicio,
                Serie = inutilizacao.Serie,
                DataCriacao = inutilizacao.DataCriacao
            };
        }
    }
}
