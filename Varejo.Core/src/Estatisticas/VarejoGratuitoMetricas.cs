/*
 * Thin wrapper over the metrics library under the fixed application name varejogratuito.
 * Inicializar registers the name, and Contar adds one to a named counter.
 */
using Belririx.Metricas;
using System;

namespace Varejo.Core.Estatisticas
{
    /// <summary>
    /// Contador de chamadas 
    /// </summary>
    public class VarejoGratuitoMetricas
    {
        /// <summary>
        /// Nome da Aplicação
        /// </summary>
        public const string NomeAplicacao = "varejogratuito";

        /// <summary>
        /// Inicializa a API de Métricas
        /// </summary>
        public static void Inicializar()
        {
            Metricas.Inicializar(NomeAplicacao);
        }

        /// <summary>
        /// Contabiliza uma faixa
        /// </summary>
        /// <param name="ambiente">Nome do Ambiente</param>
        /// <param name="acao">Nome da Açao</param>
        public static void Contar(string ambiente, string acao)
        {
            // Example: ("PDV", "AbrirVenda") becomes "pdv.abrirvenda" after ToLower. A null
            // argument formats as empty, leaving a bare dot.
            var nomeFaixa = string.Format("{0}.{1}", ambiente, acao);

            Metricas.Contar(nomeFaixa.ToLower(), 1);
        }
    }
}
