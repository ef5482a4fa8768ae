using System.Collections.Concurrent;
using log4net;

namespace Belririx.Metricas
{
    /// <summary>
    /// Contador de uso da aplicação: soma as ocorrências de cada faixa em memória e registra no log.
    /// </summary>
    public static class Metricas
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Metricas));

        private static readonly ConcurrentDictionary<string, long> Contadores = new ConcurrentDictionary<string, long>();

        private static string nomeAplicacao = string.Empty;

        /// <summary>
        /// Define a aplicação cujas faixas são contadas
        /// </summary>
        public static void Inicializar(string aplicacao)
        {
            nomeAplicacao = aplicacao;
        }

        /// <summary>
        /// Soma <paramref name="quantidade"/> à faixa
        /// </summary>
        public static void Contar(string faixa, int quantidade)
        {
            var total = Contadores.AddOrUpdate(faixa, quantidade, (chave, atual) => atual + quantidade);

            Log.InfoFormat("Métrica {0}.{1}: {2}", nomeAplicacao, faixa, total);
        }
    }
}
