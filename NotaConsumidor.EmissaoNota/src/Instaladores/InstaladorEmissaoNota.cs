/*
 * Registers the NFC-e emission components in the IoC container, mapping each service type to the
 * implementation that is built when it is resolved. The classes listed here take their
 * collaborators by constructor, so the workflows, the transmitter and the lot generator are
 * assembled with their dependencies injected.
 */
using NotaConsumidor.EmissaoNota.Clientes;
using NotaConsumidor.EmissaoNota.Conversor;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz;
using NotaConsumidor.EmissaoNota.TransmissaoSefaz.InformacoesSuplementares;
using NotaConsumidor.EmissaoNota.Workflows;
using NotaConsumidor.Dominio.QRCode;
using PontoDeVenda.Dominio.EmissaoNFCe;
using Varejo.Core.IoC;

namespace NotaConsumidor.EmissaoNota.Instaladores
{
    public class InstaladorEmissaoNota:IInstaladorIoC
    {
        /// <summary>
        /// Instala os componetes do projeto.
        /// </summary>
        /// <param name="container">Container utilizado pela aplicação para registro e resolução de componentes.</param>
        public void Instalar(IContainerIoC container)
        {
            // The lot generator, the WS configuration factory and the three workflows are
            // registered under their own class, so they are requested by class rather than through
            // an interface.
            container.Registrar<GeradorLoteNFCe, GeradorLoteNFCe>(true);
            // This is the QR code generator that GeradorXmlInformacoesSuplementares receives in
            // its constructor.
            container.Registrar<IGeradorQRCodeNFCe, GeradorQRCodeNFCe200>(true);
            container.Registrar<IConversorVendaParaNFCe, ConversorVendaParaNFCe>(true);
            container.Registrar<ConfiguracaoEmissaoNotaWsFactory, ConfiguracaoEmissaoNotaWsFactory>(true);
            container.Registrar<ITransmissorNotaParaSefaz, TransmissorNotaParaSefaz>(true);
            container.Registrar<WorkflowEmissaoDeNotaOnline, WorkflowEmissaoDeNotaOnline>(true);
            container.Registrar<WorkflowEmissaoDeNotaOffline, WorkflowEmissaoDeNotaOffline>(true);
            container.Registrar<WorkflowReemissaoDeNotaEmContingencia, WorkflowReemissaoDeNotaEmContingencia>(true);
            container.Registrar<IEmissorNotaConsumidor, ClienteEmissaoNFCeSefaz>(true);
            // GeradorLoteNFCe takes IGeradorXmlInformacoesSuplementares in its constructor, and
            // this registration supplies it.
            container.Registrar<IGeradorXmlInformacoesSuplementares, GeradorXmlInformacoesSuplementares>(true);
        }
    }
}
