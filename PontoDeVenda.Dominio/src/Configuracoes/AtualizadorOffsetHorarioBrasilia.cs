/*
 * Refreshes the difference between this machine's clock and Brasília time, which the configuration
 * stores in milliseconds as a decimal. It reads the configuration, asks the Brasília time service
 * for the offset, writes the value onto the configuration and saves it. Callers learn the outcome
 * only from the returned bool.
 */
using System;
using System.Reflection;
using log4net;
using Varejo.Horario;
using Varejo.Horario.DataHoraBrasilia;

namespace PontoDeVenda.Dominio.Configuracoes
{
    /// <summary>
    /// Measures the machine clock against Brasília time and keeps the difference in the
    /// configuration. False when there is no configuration yet or the time could not be obtained.
    /// </summary>
    internal class AtualizadorOffsetHorarioBrasilia : IAtualizadorOffsetHorarioBrasilia
    {
        /// <summary>
        /// The logger is named after this class, so its messages can be filtered separately.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IConsultadorHorarioBrasilia consultadorHorarioBrasilia;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public AtualizadorOffsetHorarioBrasilia(IConsultadorHorarioBrasilia consultadorHorarioBrasilia, IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.consultadorHorarioBrasilia = consultadorHorarioBrasilia;
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        public bool AtualizarOffsetHorarioBrasilia()
        {
            var configuracao = repositorioConfiguracao.ObterConfiguracao();
            // With no configuration the time service is never called, so nothing is measured.
            if (configuracao == null)
                return false;

            try
            {
                // Any exception from the query or the save is logged and turned into false. When
                // the query fails, the stored offset is left as it was.
                var offset = consultadorHorarioBrasilia.ObterOffsetMilisegundosEmRelacaoHoraBrasilia();
                // The decimal cast matches OFFSET_MILISEGUNDOS_BRASILIA, which ConfiguracaoMap
                // maps with precision 19 and scale 4.
                configuracao.AtualizarOffsetMilisegundosEmRelacaoBrasilia((decimal)offset);
                repositorioConfiguracao.SalvarConfiguracao(configuracao);
                return true;
            }
            catch (Exception e)
            {
                logger.Error("Não foi possível atualizar a diferença para o horário de Brasília.", e);
                return false;
            }
        }
    }
}
