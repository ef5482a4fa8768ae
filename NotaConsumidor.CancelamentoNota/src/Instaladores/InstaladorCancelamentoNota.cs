/*
 * Registers the Sefaz event transmitter and the Sefaz cancellation client against their interfaces
 * in the IoC container, both with the same flag.
 */
using NotaConsumidor.CancelamentoNota.Clientes;
using NotaConsumidor.CancelamentoNota.TransmissaoSefaz;
using PontoDeVenda.Dominio.Cancelamentos;
using Varejo.Core.IoC;

namespace NotaConsumidor.CancelamentoNota.Instaladores
{
    public class InstaladorCancelamentoNota : IInstaladorIoC
    {
        public void Instalar(IContainerIoC container)
        {
            container.Registrar<ITransmissorEventoParaSefaz, TransmissorEventoParaSefaz>(true);
            container.Registrar<IClienteCancelamentoSefaz, ClienteCancelamentoSefaz>(true);
        }
    }
}
