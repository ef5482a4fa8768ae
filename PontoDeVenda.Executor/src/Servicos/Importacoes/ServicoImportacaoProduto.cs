/*
 * Imports products from a '|'-separated file. It loads the configured code-generation mode, checks
 * every line's separator count, and reads the rows into ProdutoArquivo records. Each record is
 * then converted, validated and inserted through ServicoProdutos. A failing row does not stop the
 * run: it is added to the command's ProdutosComErro with its file line, an identifier and its
 * messages. The mode loaded at the start is kept in a field and later decides both how codes are
 * assigned and which column identifies a failed row, so Importar must run its steps in this order.
 */
using System;
using Varejo.Core.Excecoes;
using Varejo.Csv.Leitura;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.Configuracoes.Enums;
using PontoDeVenda.Executor.Models.Produto;
using PontoDeVenda.Executor.Servicos.Importacoes.Arquivos;
using PontoDeVenda.Executor.Servicos.Importacoes.Conversores;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Nancy.Validation;
using PontoDeVenda.Dominio.Metricas;
using PontoDeVenda.Executor.Modules;
using PontoDeVenda.Executor.Servicos.Produtos;
using log4net;
using System.Reflection;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Servicos.Importacoes
{
    public class ServicoImportacaoProduto
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Eleven separators per line means exactly twelve fields; ValidarArquivoImportacao
        /// compares every line against this count.
        /// </summary>
        private const int QuantidadeSeparadores = 11;
        private readonly char SeparadorCampos = '|';

        private readonly ConversorProduto conversor;
        private readonly ILeitorCsv<ProdutoArquivo> leitor;
        private readonly ServicoProdutos servicoProdutos;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;
        private readonly IGerenciadorMetricas gerenciadorMetricas;
        /// <summary>
        /// Null until Importar loads it. It is reassigned on each call, so it holds the mode of the
        /// most recent run.
        /// </summary>
        private TipoGeracaoCodigoProduto? tipoGeracaoCodigoProduto;

        public ServicoImportacaoProduto(ConversorProduto conversor, ServicoProdutos servicoProdutos, IRepositorioConfiguracao repositorioConfiguracao, IGerenciadorMetricas gerenciadorMetricas)
        {
            this.conversor = conversor;
            // The reader splits on the same separator that the validation pass counts.
            leitor = new LeitorCsv<ProdutoArquivo>(SeparadorCampos);
            this.servicoProdutos = servicoProdutos;
            this.repositorioConfiguracao = repositorioConfiguracao;
            this.gerenciadorMetricas = gerenciadorMetricas;
        }

        public void Importar(ComandoImportacaoProdutos comandoImportacaoProdutos)
        {
            logger.Info("Iniciando importação de produtos.");

            // Runs first, so a missing configuration aborts the import before the file is opened.
            VerificarTipoGeracaoCodigoProduto();
            logger.Info($"Tipo de geração código definida: {tipoGeracaoCodigoProduto}.");

            logger.Info("Iniciando validação do arquivo de produtos");
            // A single malformed line throws and aborts the whole import before any product is
            // inserted.
            ValidarArquivoImportacao(comandoImportacaoProdutos);

            logger.Info("Iniciando leitura de arquivo de importação de produtos.");
            var produtosArquivo = leitor.LerArquivo(comandoImportacaoProdutos.ObterArquivo());

            logger.Info("Finalizada leitura de arquivo de importação de produtos.");
            logger.Info($"Iniciada conversão de arquivo de produtos, {produtosArquivo.Count} produto(s) para conversão.");

            ImportarProdutos(comandoImportacaoProdutos, produtosArquivo);

            // Imported count is rows read minus rows with errors: 10 rows with 3 failures logs
            // "7/10".
            logger.Info($"Finalizada conversão de arquivo de produtos, {produtosArquivo.Count - comandoImportacaoProdutos.ProdutosComErro.Count}/{produtosArquivo.Count} dos produtos importados.");

            // The metric is counted only when no exception escaped the steps above.
            gerenciadorMetricas.Contar("Importacao.Produto");
        }

        private void ImportarProdutos(ComandoImportacaoProdutos comandoImportacaoProdutos, IList<ProdutoArquivo> produtosArquivo)
        {
            // Replaces any previous list, so the errors describe only this run.
            comandoImportacaoProdutos.ProdutosComErro = new List<ProdutoImportacaoErro>();
            var linha = 2;
            foreach (var produtoArquivo in produtosArquivo)
            {
                var comando = new ComandoImportacaoProduto(produtoArquivo);
                ImportarProduto(comando);
                if (!comando.Resultado.ExecutadoComSucesso)
                {
                    comandoImportacaoProdutos.ProdutosComErro.Add(new ProdutoImportacaoErro
                    {
                        LinhaArquivo = linha,
                        Identificador = FormatarIdentificador(comando.ProdutoArquivo),
                        Erros = comando.Erros
                    });
                }
                linha++;
            }
        }

        private string FormatarIdentificador(ProdutoArquivo produtoArquivo)
        {
            // In Manual mode a row is identified by its Codigo. In the other mode it is identified
            // by its Descricao, because the file's code is replaced by a generated one.
            var identificador = tipoGeracaoCodigoProduto == TipoGeracaoCodigoProduto.Manual && tipoGeracaoCodigoProduto != null 
                ? produtoArquivo.Codigo 
                : produtoArquivo.Descricao;
            
            if (string.IsNullOrWhiteSpace(identificador))
            {
                // A blank identifier is reported with this fixed text instead of an empty string.
                return "Sem identificador";
            }

            return identificador;
        }

        private void VerificarTipoGeracaoCodigoProduto()
        {
            tipoGeracaoCodigoProduto = repositorioConfiguracao.ObterTipoDeGeracaoCodigoProduto();

            if (!tipoGeracaoCodigoProduto.HasValue)
            {
                // No configured mode is fatal for the whole import, not a per-row error.
                throw new ErroVarejoException(ErrosVarejo.Importacao.Produto.GeracaoCodigoNaoConfigurada());
            }
        }

        private void ValidarArquivoImportacao(ComandoImportacaoProdutos comandoImportacaoProdutos)
        {
            using (var streamReader = new StreamReader(comandoImportacaoProdutos.ObterArquivo()))
            {
                if (streamReader.EndOfStream)
                {
                    // An empty stream counts as an invalid format.
                    throw new ErroVarejoException(ErrosVarejo.Importacao.ArquivoComFormatoInvalido("Produtos"));
                }
                // Numbering is 1-based and counts every physical line, including the first.
                var numeroLinha = 1;
                while (!streamReader.EndOfStream)
                {
                    var linha = streamReader.ReadLine();
                    // For example, a line with 10 '|' characters fails here, reporting its own
                    // line number.
                    var qtdCaracteres = linha.ContarOcorrencia(SeparadorCampos);
                    if (qtdCaracteres != QuantidadeSeparadores)
                    {
                        throw new ErroVarejoException(
                            ErrosVarejo.Importacao.Produto.FormatoArquivoInvalido(numeroLinha));
                    }
                    numeroLinha++;
                }
            }
        }

        private void ImportarProduto(ComandoImportacaoProduto comando)
        {
            try
            {
                // A conversion failure raised as ErroVarejoException lands in the catch below.
                // Other exception types escape and stop the whole import.
                var produtoModel = conversor.Converter(comando.ProdutoArquivo);

                var produtoModelResult = ValidarProduto(produtoModel);

                // In automatic mode the generated code overwrites whatever the file held.
                // Otherwise the code must be non-blank, or the ErroVarejoException is caught below
                // and recorded as a row failure.
                if (tipoGeracaoCodigoProduto == TipoGeracaoCodigoProduto.Automatica)
                {
                    produtoModel.Codigo = servicoProdutos.GerarCodigoProduto();
                }
                else if (string.IsNullOrWhiteSpace(produtoModel.Codigo))
                {
                    throw new ErroVarejoException(ErrosVarejo.ErroGenerico("Código inválido. Informar um Código válido para o produto."));
                }

                // Insertion happens only when validation passed and the code step did not throw.
                if (produtoModelResult.IsValid)
                {
                    servicoProdutos.InserirProduto(produtoModel);
                    comando.Sucesso();
                }
                else
                {
                    foreach (var produtoModelResultError in produtoModelResult.Errors)
                    {
                        // Falhou is called once per member group with an empty message; the actual
                        // messages are appended to Erros right after.
                        comando.Falhou(string.Empty);
                        foreach (var modelValidationError in produtoModelResultError.Value)
                        {
                            comando.Erros.Add($"{modelValidationError.ErrorMessage}");
                        }
                        LogErroConversao(comando);
                    }
                }
            }
            catch (ErroVarejoException exception)
            {
                comando.Falhou(exception.Message);
                comando.Erros.Add(exception.ErroVarejo.Mensagem);
                LogErroConversao(comando);
            }
        }

        /// <summary>
        /// Runs the model's own DataAnnotations Validate and wraps each result as a Nancy
        /// ModelValidationError, keeping member names and message.
        /// </summary>
        private static ModelValidationResult ValidarProduto(ProdutoModel produtoModel)
        {
            IEnumerable<ValidationResult> resulados = produtoModel.Validate(new ValidationContext(produtoModel));
            var resultado = new ModelValidationResult(resulados.Select(r => new ModelValidationError(r.MemberNames, r.ErrorMessage)));
            return resultado;
        }

        private void LogErroConversao(ComandoImportacaoProduto comando)
        {
            // Logs the code from the file row, followed by each message on its own line.
            logger.ErrorFormat("{0}: {1}", comando.ProdutoArquivo.Codigo, string.Join(Environment.NewLine, comando.Erros));
        }
    }
}
