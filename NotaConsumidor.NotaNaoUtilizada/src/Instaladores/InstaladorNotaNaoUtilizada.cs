/*
 * Registers the unused-invoice workflow and the client behind IClienteNotaNaoUtilizada in the IoC
 * container, so the point of sale obtains the client through its interface.
 */
using NotaConsumidor.NotaNaoUtilizada.Clientes;
using NotaConsumidor.NotaNaoUtilizada.Wokflows;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using Varejo.Core.IoC;

namespace NotaConsumidor.NotaNaoUtilizada.Instaladores
{
    public class InstaladorNotaNaoUtilizada : IInstaladorIoC
    {
        public void Instalar(IContainerIoC container)
        {
            container.Registrar<WorkflowDeNotaNaoUtilizada, WorkflowDeNotaNaoUtilizada>(true);
            container.Registrar<IClienteNotaNaoUtilizada, ClienteNotaNaoUtilizada>(true);
        }
    }
}
