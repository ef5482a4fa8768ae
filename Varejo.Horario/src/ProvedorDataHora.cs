/*
 * Gives the current Brasília time as the machine clock plus a millisecond offset. Each read of
 * HorarioBrasilia asks IBuscadorOffsetHorarioBrasilia for the offset. If none exists, it has
 * IAtualizadorOffsetHorarioBrasilia refresh it and reads again. If there is still no offset, or
 * the refresh throws, it returns the unadjusted machine clock, logging each path.
 */
using System;
using Varejo.Horario.DataHoraBrasilia;
using log4net;
using System.Reflection;

namespace Varejo.Horario
{
    internal class ProvedorDataHora : IProvedorDataHora
    {
        private readonly IAtualizadorOffsetHorarioBrasilia atualizadorOffsetHorarioBrasilia;
        private readonly IBuscadorOffsetHorarioBrasilia buscadorOffsetHorarioBrasilia;

        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ProvedorDataHora(IAtualizadorOffsetHorarioBrasilia atualizadorOffsetHorarioBrasilia, IBuscadorOffsetHorarioBrasilia buscadorOffsetHorarioBrasilia)
        {
            this.atualizadorOffsetHorarioBrasilia = atualizadorOffsetHorarioBrasilia;
            this.buscadorOffsetHorarioBrasilia = buscadorOffsetHorarioBrasilia;
        }

        public DateTime HorarioBrasilia
        {
            get
            {
                // Read on every access, not cached, so each getter call queries the offset source.
                decimal? offsetMilisegundos = buscadorOffsetHorarioBrasilia.ObterOffsetMilisegundos();

                if (!offsetMilisegundos.HasValue)
                    offsetMilisegundos = ForcarAtualizacaoHorarioBrasilia();
                else
                {
                    logger.InfoFormat("Recuperado offset do horário de Brasília: {0}", offsetMilisegundos);
                }

                if (!offsetMilisegundos.HasValue)
                {
                    var horarioNaoExato = DateTime.Now;
                    logger.InfoFormat("Não foi possível calcular offset, retornando horário da máquina: {0}", horarioNaoExato);
                    return horarioNaoExato;
                }

                // An offset of 1500 turns machine time 10:00:00.000 into 10:00:01.500; a negative
                // offset moves it back.
                var horarioComOffset = DateTime.Now.AddMilliseconds((double)offsetMilisegundos.Value);
                logger.InfoFormat("Horário final com offset: {0}", horarioComOffset);

                return horarioComOffset;
            }
        }

        private decimal? ForcarAtualizacaoHorarioBrasilia()
        {
            try
            {
                // The returned flag is ignored; success is judged only by whether the second read
                // yields a value.
                atualizadorOffsetHorarioBrasilia.AtualizarOffsetHorarioBrasilia();

                decimal? offsetRecuperado = buscadorOffsetHorarioBrasilia.ObterOffsetMilisegundos();

                logger.InfoFormat("Forçando recuperação do offset do horário de Brasília: {0}",
                    offsetRecuperado.HasValue ? offsetRecuperado.Value.ToString() : "Sem valor");

                return offsetRecuperado;
            }
            catch (Exception ex)
            {
                logger.Info("Não foi possível atualizar o horário com brasilia", ex);
                return null;
            }
        }
    }
}
