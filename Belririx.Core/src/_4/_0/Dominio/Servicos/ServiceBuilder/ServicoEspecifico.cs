/*
 * Pairs one value of T with the list of services that belong to it. ExecutorServico selects a
 * group by comparing this value with Equals.
 */
using System.Collections.Generic;

namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public class ServicoEspecifico<T>
    {
        public ServicoEspecifico(T especifico)
        {
            Especifico = especifico;
            Servicos = new List<IServicoGenerico>();
        }

        public T Especifico { get; private set; }

        public IList<IServicoGenerico> Servicos { get; private set; }



    }
}
