/*
 * Registers the shared library services in the IoC container: file handling, XML, serialization
 * and signing, compression, persistence, email and HTTP. Every registration here is a singleton,
 * so each interface resolves to one shared instance.
 */
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.Email;
using Belririx.Http;
using Belririx.NHibernate;
using Belririx.NHibernate.Repositorios;
using Belririx.Repositorios;
using Varejo.Core.IoC;

namespace PontoDeVenda.Setup.InstaladoresExternos
{
    public class InstaladorBelririxCommons : IInstaladorIoC
    {
        public void Instalar(IContainerIoC container)
        {
            // The named singleton argument is the same flag passed positionally as true for the
            // database configuration registration.
            container.Registrar<ISalvadorArquivo, SalvadorArquivo>(singleton: true);
            container.Registrar<IMovedorArquivo, MovedorArquivo>(singleton: true);
            container.Registrar<IVerificadorArquivoEmUso, VerificadorArquivoEmUso>(singleton: true);
            container.Registrar<ILeitorEscritorXml, LeitorEscritorXml>(singleton: true);
            container.Registrar<ICriadorDiretorio, CriadorDiretorio>(singleton: true);

            container.Registrar<ISerializador, Serializador>(singleton: true);
            container.Registrar<IAssinadorXml, AssinadorXml>(singleton: true);
            container.Registrar<IDeserializador, Deserializador>(singleton: true);
            container.Registrar<ICompactadorDescompactador, CompactadorDescompactador>(singleton: true);
            container.Registrar<IGerenciadorArquivos, GerenciadorArquivos>(singleton: true);

            //Banco
            container.Registrar<IUnitOfWorkFactory, UnitOfWorkFactory>(singleton: true);
            // The repository is shared in the same way as the unit-of-work factory registered just
            // above it.
            container.Registrar<IRepositorio, Repositorio>(singleton: true);
            //Email
            container.Registrar<IBelririxSmtpClient, BelririxSmtpClient>(singleton: true);
            //Http
            container.Registrar<IClienteHttp, ClienteHttp>(singleton: true);
        }

    }
}
