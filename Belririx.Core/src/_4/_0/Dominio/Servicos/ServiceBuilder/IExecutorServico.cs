/*
 * Executor contract over T: system services mapped to ints, a list of ServicoEspecifico<T>, a
 * writable LicencaValida flag, runs with or without an entity, and an unhandled-exception handler.
 */
using System;
using System.Collections.Generic;

namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public interface IExecutorServico<T>
    {
        Dictionary<IServicoGenerico, int> ServicosSistema { get; }
        IList<ServicoEspecifico<T>> ServicosEspecificos { get; }
        bool LicencaValida { get; set; }

        void Executar();
        void Executar(T entidade);
        void ErroNaoTratado(object sender, UnhandledExceptionEventArgs args);


    }
}
