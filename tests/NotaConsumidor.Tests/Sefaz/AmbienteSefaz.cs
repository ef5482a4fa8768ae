/*
 * Provides a shared test environment for the NFC-e integration tests in this namespace. Before
 * they run it picks a free local port, rewrites the copied XmlWebServices.xml so every service
 * address uses that port, and starts the SefazStub process. It then builds a TinyIoC container
 * with a serializer, an XML signer, a generated A1 certificate and the test issuer data, and runs
 * the installers for consultation, emission, cancellation, unused notes and number voiding. Tests
 * read the container and the swappable certificate and issuer objects through static properties,
 * and the stub is killed when the run ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Certificado = Belririx.Certificado.Dominio.ObjetosDeValor.Certificado;
using Belririx.Core.Dominio.Servicos.Xml;
using Nancy.TinyIoc;
using NotaConsumidor.CancelamentoNota.Instaladores;
using NotaConsumidor.ConsultaNota.Instaladores;
using NotaConsumidor.EmissaoNota.Instaladores;
using NotaConsumidor.InutilizacaoNota.Instaladores;
using NotaConsumidor.NotaNaoUtilizada.Instaladores;
using NUnit.Framework;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using PontoDeVenda.Dominio.Certificados;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Produtos.Enums;
using PontoDeVenda.Dominio.TransacoesVarejo;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Ambiente;
using Varejo.Core.IoC;
using Varejo.Nancy.TinyIoC;

namespace NotaConsumidor.Tests.Sefaz
{
    /// <summary>
    /// Starts the SEFAZ stand-in on a free 127.0.0.1 port, points the executor's XmlWebServices.xml
    /// at it, makes a test A1 certificate and joins the NFC-e projects through their installers,
    /// with the company's certificate and issuer data given by the test instead of the database.
    /// </summary>
    [SetUpFixture]
    public class AmbienteSefaz
    {
        /// <summary>
        /// Also put in the test certificate's common name, so the certificate and the issuer data
        /// carry the same CNPJ by default.
        /// </summary>
        public const long CnpjValido = 11222333000181;

        private static Process sefaz;
        private static int porta;
        /// <summary>
        /// Shared by every sale built in the run, so each call to NovaVenda gets a note number not
        /// used before.
        /// </summary>
        private static int ultimoNumero;

        public static IContainerIoC Container { get; private set; }

        public static DadosEmissorTeste Emissor { get; private set; }

        /// <summary>
        /// Exposed so a test can swap or clear the certificate the container returns, because the
        /// same instance is registered below.
        /// </summary>
        public static ProvedorCertificadoTeste Certificados { get; private set; }

        [OneTimeSetUp]
        public void Iniciar()
        {
            porta = PortaLivre();
            var diretorio = AppDomain.CurrentDomain.BaseDirectory;
            File.WriteAllText(Path.Combine(diretorio, "XmlWebServices.xml"),
                File.ReadAllText(Path.Combine(diretorio, "Sefaz", "XmlWebServices.xml")).Replace("127.0.0.1:18015", "127.0.0.1:" + porta));
            // Started before the container is set up, so the stub is already listening before any
            // test can make a call.
            IniciarSefaz();

            Emissor = new DadosEmissorTeste();
            Container = new ContainerTinyIoC(new TinyIoCContainer());
            Container.Registrar<ISerializador, Serializador>();
            Container.Registrar<IAssinadorXml, AssinadorXml>();
            Certificados = new ProvedorCertificadoTeste { Certificado = CriarCertificadoA1() };
            // Registered as instances rather than types, so changes made through Certificados and
            // Emissor are seen by the code that resolves them.
            Container.Registrar<IProvedorCertificado>(Certificados);
            Container.Registrar<IProvedorDadosEmissorNota>(Emissor);
            new InstaladorConsultaNota().Instalar(Container);
            new InstaladorEmissaoNota().Instalar(Container);
            new InstaladorCancelamentoNota().Instalar(Container);
            new InstaladorNotaNaoUtilizada().Instalar(Container);
            new InstaladorInutilizacaoNota().Instalar(Container);
        }

        [OneTimeTearDown]
        public void Parar()
        {
            PararSefaz();
        }

        /// <summary>The stand-in prints its first line once it listens.</summary>
        public static void IniciarSefaz()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SefazStub.exe");
            var mono = Type.GetType("Mono.Runtime") != null;
            // On Mono the executable is passed to the mono launcher; on .NET it is started
            // directly; either way the port is the only argument.
            sefaz = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + porta)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until that first line arrives, so tests do not start sending requests before
            // the stub accepts connections.
            sefaz.StandardOutput.ReadLine();
        }

        public static void PararSefaz()
        {
            // Does nothing if the stub was never started or has already exited, so calling it
            // twice is harmless.
            if (sefaz == null || sefaz.HasExited)
                return;
            sefaz.Kill();
            sefaz.WaitForExit();
        }

        /// <summary>
        /// A finalized sale of two items paid in cash, numbered in series 1 and issued now.
        /// </summary>
        public static Venda NovaVenda()
        {
            var venda = new Venda(AmbienteEmissao.Homologacao);
            venda.Nota.Serie = 1;
            // Interlocked keeps numbers unique when tests run in parallel; the first sale of a run
            // gets number 1.
            venda.Nota.Numero = Interlocked.Increment(ref ultimoNumero);
            venda.Nota.DataHoraEmissao = DateTime.Now;
            venda.Itens.Add(new Item(venda, Produto("1", "PAO FRANCES", "19052090", 0.50m), 10, null, null));
            venda.Itens.Add(new Item(venda, Produto("2", "REFRIGERANTE 2L", "22021000", 6.00m), 2, null, null));
            // The total is the sum of the item totals, and a single cash payment below covers all
            // of it.
            venda.ValorTotal = venda.Itens.Sum(i => i.CalcularValorTotal());
            venda.Pagamentos.Add(new Pagamento(venda, TipoPagamento.Dinheiro, venda.ValorTotal, "Dinheiro"));
            return venda;
        }

        private static CompProduto Produto(string codigo, string descricao, string ncm, decimal valorUnitario)
        {
            return new CompProduto
            {
                Codigo = codigo,
                Descricao = descricao,
                NCM = ncm,
                UnidadeComercial = "UN",
                ValorUnitario = valorUnitario,
                OrigemMercadoria = OrigemMercadoria.Nacional,
                TransacaoVarejo = new CompTransacaoVarejo { CFOP = CFOP.VendaMercadoriaAdquiridaTerceiros, Csosn = CsosnICMS.Csosn102 }
            };
        }

        internal static int PortaLivre()
        {
            // Binding to port 0 makes the operating system choose a free port; the listener is
            // stopped at once so the caller can bind that port itself.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var numeroPorta = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return numeroPorta;
        }

        internal static Certificado CriarCertificadoA1()
        {
            var geradorChaves = new RsaKeyPairGenerator();
            // A 1024-bit RSA key pair, made fresh on every call.
            geradorChaves.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            var chaves = geradorChaves.GenerateKeyPair();
            var gerador = new X509V3CertificateGenerator();
            gerador.SetSerialNumber(BigInteger.One);
            // Issuer and subject are the same, so the certificate is self-signed and signed with
            // its own private key below.
            gerador.SetIssuerDN(new X509Name("CN=EMPRESA TESTE:" + CnpjValido));
            gerador.SetSubjectDN(new X509Name("CN=EMPRESA TESTE:" + CnpjValido));
            // Valid from one day before to one day after the current UTC time, so it is accepted
            // now whatever the clock's time zone.
            gerador.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gerador.SetNotAfter(DateTime.UtcNow.AddDays(1));
            gerador.SetPublicKey(chaves.Public);
            var x509 = gerador.Generate(new Asn1SignatureFactory("SHA256WITHRSA", chaves.Private));
            var pkcs12 = new Pkcs12StoreBuilder().Build();
            pkcs12.SetKeyEntry("teste", new AsymmetricKeyEntry(chaves.Private), new[] { new X509CertificateEntry(x509) });
            // A random password in GUID "N" format (32 hex characters); the PKCS#12 bytes are only
            // readable with it, so both go into Certificado together.
            var senha = Guid.NewGuid().ToString("N");
            using (var pfx = new MemoryStream())
            {
                pkcs12.Save(pfx, senha.ToCharArray(), new SecureRandom());
                return new Certificado(pfx.ToArray(), senha);
            }
        }
    }

    /// <summary>The company's active certificate; null when none was uploaded.</summary>
    public class ProvedorCertificadoTeste : IProvedorCertificado
    {
        /// <summary>
        /// Settable so a test can set it to null to act as a company that never uploaded a
        /// certificate.
        /// </summary>
        public Certificado Certificado { get; set; }

        public Certificado Obter()
        {
            return Certificado;
        }
    }

    /// <summary>A company in São Paulo under the Simples Nacional; the CNPJ can be changed by a test.</summary>
    public class DadosEmissorTeste : IProvedorDadosEmissorNota, IDadosEmissorNota
    {
        public DadosEmissorTeste()
        {
            CNPJ = AmbienteSefaz.CnpjValido;
        }

        /// <summary>
        /// Returns itself, so a CNPJ changed by a test is what the emission code reads next.
        /// </summary>
        public IDadosEmissorNota ObterDadosEmissor()
        {
            return this;
        }

        public long CNPJ { get; set; }
        public string Nome { get { return "EMPRESA TESTE LTDA"; } }
        public string NomeFantasia { get { return "EMPRESA TESTE"; } }
        public int CodigoUF { get { return 35; } }
        public int CodigoMunicipio { get { return 3550308; } }
        public string Logradouro { get { return "RUA DAS FLORES"; } }
        public string Numero { get { return "100"; } }
        public string Bairro { get { return "CENTRO"; } }
        public string Complemento { get { return null; } }
        public string NomeMunicipio { get { return "SAO PAULO"; } }
        public string SiglaUF { get { return "SP"; } }
        /// <summary>
        /// Stored as an int, so the postal code has no leading zero.
        /// </summary>
        public int CEP { get { return 1001000; } }
        public int CodigoPais { get { return 1058; } }
        public string NomePais { get { return "BRASIL"; } }
        public string Telefone { get { return "1133334444"; } }
        public string InscricaoEstadual { get { return "111111111111"; } }
        public CodigoRegimeTributario CodigoRegimeTributario { get { return CodigoRegimeTributario.SimplesNacional; } }
        public string IdCsc { get { return "000001"; } }
        public string Csc { get { return "0123456789ABCDEF0123456789ABCDEF0123"; } }
    }
}
