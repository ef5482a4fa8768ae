/*
 * Updates the stored offset from Brasília time inside one transaction of a freshly created unit of
 * work. When the updater returns false, meaning no system configuration exists yet, this is logged
 * as an error. Any exception is logged as a warning and swallowed, so Executar never throws.
 */
using System;
using System.Reflection;
using log4net;
using Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder;
using Belririx.Repositorios;
using Varejo.Horario;

namespace PontoDeVenda.Executor.Sistema.Servicos
{
    public class ServicoParaAtualizarOffsetHorarioBrasilia : IServicoGenerico
    {
        private readonly IAtualizadorOffsetHorarioBrasilia atualizadorOffsetHorarioBrasilia;
        private readonly IUnitOfWorkFactory unitOfWorkFactory;

        private readonly ILog logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ServicoParaAtualizarOffsetHorarioBrasilia(
            IAtualizadorOffsetHorarioBrasilia atualizadorOffsetHorarioBrasilia,
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            this.atualizadorOffsetHorarioBrasilia = atualizadorOffsetHorarioBrasilia;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public void Executar()
        {
            try
            {
                using (var unitOfWork = unitOfWorkFactory.Criar())
                {
                    // The unit of work is disposed when the using block ends, after the
                    // transaction has run.
                    unitOfWork.ExecutarEmTransacao(() =>
                    {
                        var atualizado = atualizadorOffsetHorarioBrasilia.AtualizarOffsetHorarioBrasilia();
                        if (!atualizado)
                            logger.Error(
                                "Não foi possível atualizar o offset em relação à hora de Brasília porque ainda não foi definida uma configuração para o Sistema.");
                    });
                }
            }
            catch (Exception ex)
            {
                // This also covers failures in creating the unit of work or running the
                // transaction, not only in the update itself.
                logger.Warn("Não foi possível atualizar o offset em relação à hora de Brasília", ex);
            }
        }
    }
}
