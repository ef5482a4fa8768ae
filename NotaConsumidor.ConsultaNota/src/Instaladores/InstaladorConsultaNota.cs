using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ConsultaNota.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz;
using NotaConsumidor.Dominio.ObjetosDeValor;
using Varejo.Core.IoC;
using PontoDeVenda.Dominio.ConsultaNFCe;

namespace NotaConsumidor.ConsultaNota.Instaladores
{
    public class InstaladorConsultaNota : IInstaladorIoC
    {
        /// <summary>
        /// Every service is registered with true, the same flag for each; the factory is
        /// registered as its own concrete type because it has no interface.
        /// </summary>
        public void Instalar(IContainerIoC container)
        {
            container.Registrar<ITransmissorConsultaNotaSefaz, TransmissorConsultaNotaSefaz>(true);
            container.Registrar<ConfiguracaoConsultaNotaWsFactory, ConfiguracaoConsultaNotaWsFactory>(true);
            container.Registrar<IConsultaNotaAutorizadaSefaz, ConsultaNotaAutorizadaSefaz>(true);
            // The SEFAZ transport shared by consultation, emission, cancellation and voiding.
            container.Registrar<IComunicadorWebService, ComunicadorWebService>(true);
        }
    }
}
