/*
 * Turns text into event summaries using five configurable regexes. Four of them find the group
 * name, the first date, the last date and the total count, and the nth match of each forms one
 * record. Records with the same group name are merged, and the fifth regex pulls dates out of the
 * optional detail lines. The public overloads catch exceptions into the result, and
 * ConverterParaJson serializes the result with the Date constructors quoted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using static Belririx.Core.Dominio.Funcoes;
using Belririx.Core.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Belririx.Http.UI.Visoes
{
    
    public class Visualizador
    {
        private readonly Regex padraoDefineAgrupador;
        private readonly Regex padraoDefinePrimeiraOcorrencia;
        private readonly Regex padraoDefineUltimaOcorrencia;
        private readonly Regex padraoDefineTotal;
        private readonly Regex padraoDetalhes;
        /// <summary>
        /// Omits null properties and writes dates as JavaScript new Date(milliseconds) expressions.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Converters = new List<JsonConverter> {new JavaScriptDateTimeConverter()},
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Compiles the patterns once, so every parse reuses them.
        /// </summary>
        public Visualizador(RegexPatternsAgrupador pattern) {
            padraoDefineAgrupador = new Regex( pattern.PatternAgrupador );
            padraoDefinePrimeiraOcorrencia = new Regex( pattern.PatternPrimeiraOccorencia );
            padraoDefineUltimaOcorrencia = new Regex( pattern.PatternUltimaOcorrencia );
            padraoDefineTotal = new Regex( pattern.PatternTotalOcorrencias );
            padraoDetalhes = new Regex( pattern.PatternDetalhe );
        }

        public VisualizacaoCollection ObterVisualizacoes(IList<string> descricoes, InfoPorAgrupador[] info = null, Funcao<string, string> fn = null)
        {
            // Joins the items with no separator, so a match can span the end of one item and the
            // start of the next.
            var desc = new List<string>(descricoes).ToArray();
            var html = string.Join(string.Empty, desc);
            return ObterVisualizacoes(html, info, fn);
        }

        /// <summary>
        /// No exception leaves this method. The full exception text goes into MensagemDeErro,
        /// Sucesso stays false, and the collection stays empty because records are only added at
        /// the end.
        /// </summary>
        public VisualizacaoCollection ObterVisualizacoes(string descricao, InfoPorAgrupador[] info = null, Funcao<string, string> fn = null)
        {
            var resultado = new VisualizacaoCollection(descricao);
            try
            {
                ObterVisualizacoes(resultado, descricao, info, fn);

            }
            catch (Exception erro)
            {
                resultado.MensagemDeErro = erro.ToString();
            }
            return resultado;
        }

        private void ObterVisualizacoes(VisualizacaoCollection resultado, string descricao, InfoPorAgrupador[] info, Funcao<string, string> fn) {


            // Each pattern scans the whole text independently. Pairing by index assumes every
            // record produces exactly one match per pattern, in the same order.
            MatchCollection matchesAgrupadores = padraoDefineAgrupador.Matches(descricao);
            MatchCollection matchesPrimeiraOcorrencia = padraoDefinePrimeiraOcorrencia.Matches(descricao);
            MatchCollection matchesUltimaOcorrencia = padraoDefineUltimaOcorrencia.Matches(descricao);
            MatchCollection matchesTotalOcorrencias = padraoDefineTotal.Matches(descricao);


            var todosMatches = new List<MatchCollection>
            {
                matchesAgrupadores,
                matchesPrimeiraOcorrencia,
                matchesUltimaOcorrencia,
                matchesTotalOcorrencias
            };

            // Any pattern with no matches, or mismatched counts, marks the result as failed with
            // no records and no error message. For example, three names, three first dates and two
            // last dates are rejected.
            bool todosMatchTemOcorrencias = todosMatches.TrueForAll(x => x.Count > 0);
            bool todosMatchesTemAMesmaQuantidadeDeOcorrencias = todosMatches.TrueForAll(x => x.Count == todosMatches[0].Count);

            if (todosMatchTemOcorrencias && todosMatchesTemAMesmaQuantidadeDeOcorrencias)
            {
                var visualizacoes = new List<Visualizacao>();
                int quantidadeDeMatches = matchesAgrupadores.Count;
                for (int indiceTodoMatches = 0; indiceTodoMatches < quantidadeDeMatches; indiceTodoMatches++)
                {
                    // The function runs before merging, so different raw names that map to the
                    // same value are merged.
                    var agrupador = fn == null ? matchesAgrupadores[indiceTodoMatches].Value : fn(matchesAgrupadores[indiceTodoMatches].Value);
                    // These use the current culture and throw on bad text, while detail dates are
                    // parsed as pt-BR.
                    DateTime primeiraOcorrencia = DateTime.Parse( matchesPrimeiraOcorrencia[indiceTodoMatches].Value);
                    DateTime ultimaOcorrencia = DateTime.Parse(matchesUltimaOcorrencia[indiceTodoMatches].Value);
                    int totalOcorrencias = int.Parse(matchesTotalOcorrencias[indiceTodoMatches].Value);

                    // Merging keeps at most one entry per name, so this list holds zero or one
                    // item.
                    var visusalizacoesIguais = new List<Visualizacao>();

                    foreach (Visualizacao itemVisualizacao in visualizacoes)
                    {
                        if (itemVisualizacao.Agrupador == agrupador)
                        {
                            visusalizacoesIguais.Add(itemVisualizacao);
                        }
                    }

                    if (visusalizacoesIguais.Count == 0)
                    {
                        var visualizacao = new Visualizacao()
                        {
                            Agrupador = agrupador,
                            PrimeiraOcorrencia = primeiraOcorrencia,
                            UltimaOcorrencia = ultimaOcorrencia,
                            TotalOcorrencias = totalOcorrencias
                        };

                        // Details are attached only when a name is first seen. The info entries
                        // are filtered by the translated name.
                        if (info != null)
                        {
                            var informacoes = new List<string>();
                            foreach (var itemInfo in info)
                            {
                                if (itemInfo.Agrupador == agrupador)
                                {
                                    informacoes.Add(itemInfo.Info);
                                }
                            }

                            visualizacao.Detalhes = DetalharAsInformaces(informacoes);
                        }

                        visualizacoes.Add(visualizacao);
                    }
                    else
                    {
                        // Merge example: an existing total 3, first 01/02 and last 05/02, combined
                        // with total 2, first 30/01 and last 03/02, gives total 5, first 30/01 and
                        // last 05/02.
                        int indice = visualizacoes.IndexOf(visusalizacoesIguais[0]);
                        visualizacoes[indice].TotalOcorrencias += totalOcorrencias;
                        visualizacoes[indice].PrimeiraOcorrencia = primeiraOcorrencia < visualizacoes[indice].PrimeiraOcorrencia ? primeiraOcorrencia : visualizacoes[indice].PrimeiraOcorrencia;
                        visualizacoes[indice].UltimaOcorrencia = ultimaOcorrencia > visualizacoes[indice].UltimaOcorrencia ? ultimaOcorrencia : visualizacoes[indice].UltimaOcorrencia;

                    }
                }
                // Newest last occurrence comes first. The comparer never returns 0, so ties end up
                // in no fixed order.
                visualizacoes.Sort((v1, v2) => v2.UltimaOcorrencia >= v1.UltimaOcorrencia ? 1 : - 1);
                resultado.AddRange(visualizacoes);
                resultado.Sucesso = true;
                return;
            }

            resultado.Sucesso = false;
        }

        /// <summary>
        /// Holds a parsed date and its text so detail lines can be sorted by date.
        /// </summary>
        private sealed class InfoOrdenacao {
            public DateTime Data { get; set; }

            public string Descricao { get; set; }
        }

        /// <summary>
        /// Keeps only the lines where the detail pattern matches. The whole match is taken as the
        /// date, and the description is the rest of the line with the match and every "||" removed
        /// and the ends trimmed.
        /// </summary>
        public Detalhes DetalharAsInformaces(IEnumerable<string> informacoes)
        {
            var resultado = new Detalhes();
            var infosOrdenacao = new List<InfoOrdenacao>();

            foreach (var informacao in informacoes)
            {
                var matchData = padraoDetalhes.Match(informacao);
                if (matchData.Success)
                {
                    var data = matchData.Groups[0].Value;
                    var descricao = informacao.Replace(matchData.Groups[0].Value, string.Empty).Replace("||", "").Trim();
                    DateTime dtData;
                    // The date is read as pt-BR (day/month). If parsing fails, the value is
                    // DateTime.MinValue and the line is still kept.
                    DateTime.TryParse(data, CultureInfo.GetCultureInfo("pt-BR"), DateTimeStyles.None, out dtData);
                    infosOrdenacao.Add(new InfoOrdenacao(){ Data = dtData, Descricao = descricao});
                }
            }

            infosOrdenacao.Sort( (i1, i2) => i2.Data >= i1.Data ? 1 : -1 );
            foreach (var infoOrdenacao in infosOrdenacao)
            {
                // The key is the date formatted as pt-BR text, so lines with the same timestamp
                // are grouped under one key, newest first.
                resultado.Adicionar(infoOrdenacao.Data.ToString(CultureInfo.GetCultureInfo("pt-BR")), infoOrdenacao.Descricao);
            }

            return resultado;
        }

        public string ConverterParaJson(string textoParSerConvertido, InfoPorAgrupador[] infoPorAgrupador = null, Funcao<string, string> fn = null) {
        
            var visualizacao = ObterVisualizacoes(textoParSerConvertido, infoPorAgrupador, fn);
             
            // Serializes every public property of the collection, including the input text in
            // DadosOriginais.
            var retorno = JsonConvert.SerializeObject(visualizacao, Formatting.None, JsonSerializerSettings);

            Regex expression = new Regex(@"new Date\((\d)+\)");

            MatchCollection collections = expression.Matches(retorno);
            var dates = new List<string>();
            // Removes duplicates first, because Replace changes every occurrence. A repeated date
            // would otherwise be quoted twice.
            foreach(var collection in collections){
                if(!dates.Contains(collection.ToString()))
                {
                    dates.Add(collection.ToString());
                }
            }
            foreach(var date in dates)
            {
                // For example, new Date(0) becomes "new Date(0)", a JSON string.
                retorno = retorno.Replace(date, string.Format("\"{0}\"", date));
            }
            return retorno;
        }
        

    }
}
