/*
 * Registers the voiding transmitter and client in the IoC container, so that
 * ClienteInutilizacaoSefaz receives TransmissorInutilizacaoSefaz through its constructor.
 */
using NotaConsumidor.InutilizacaoNota.Clientes;
using NotaConsumidor.InutilizacaoNota.TransmissaoSefaz;
using PontoDeVenda.Dominio.Inutilizacoes;
using Varejo.Core.IoC;

namespace NotaConsumidor.InutilizacaoNota.Instaladores
{
    public class InstaladorInutilizacaoNota : IInstaladorIoC
    {
        public void Instalar(IContainerIoC container)
        {
            container.Registrar<ITransmissorInutilizacaoSefaz, TransmissorInutilizacaoSefaz>(true);
            container.Registrar<IClienteInutilizacaoSefaz, ClienteInutilizacaoSefaz>(true);
        }
    }
}
