using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using NUnit.Framework;
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace NotaConsumidor.Tests.Sefaz
{
    /// <summary>
    /// With UseCURL=true the NFC-e goes to the SEFAZ stand-in through Belririx.CURL's CurlWebRequest (libcurl).
    /// </summary>
    public class EmissaoViaCurlTests
    {
        [Test]
        public void Emitir_ComUseCurl_AutorizadaPeloLibcurl()
        {
            // CurlRequest exports the client certificate as PEM to <BaseDir>/Cert before each libcurl call; the built-in transport never does.
            var pem = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cert",
                AmbienteSefaz.Certificados.Certificado.CertificadoExposto.Thumbprint + ".crt");
            IResultadoEmissaoNota resultado;
            UsarCurl("true");
            try
            {
                resultado = AmbienteSefaz.Container.Resolver<IEmissorNotaConsumidor>().Emitir(AmbienteSefaz.NovaVenda());
            }
            finally
            {
                UsarCurl("false");
            }

            Assert.IsTrue(resultado.NotaEmitidaComSucesso, resultado.Motivo);
            StringAssert.IsMatch("^[0-9]{15}$", resultado.DadosNota.ProtocoloAutorizacao);
            StringAssert.StartsWith("-----BEGIN CERTIFICATE-----", File.ReadAllText(pem));
            // The private key beside it is readable by its owner only.
            var stat = Process.Start(new ProcessStartInfo("stat", "-c %a \"" + Path.ChangeExtension(pem, ".key") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.AreEqual("600", stat.StandardOutput.ReadToEnd().Trim());
        }

        /// <summary>
        /// Writes UseCURL into this test's config file and makes ConfigurationManager read it again. Under Mono the SOAP client
        /// starts System.Web's HttpRuntime, which puts in a web configuration system that, in a test's AppDomain, reads only
        /// machine.config (a program such as the executor keeps its own .config): a fresh client configuration system is put back.
        /// </summary>
        private static void UsarCurl(string valor)
        {
            var arquivo = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            var configuracao = ConfigurationManager.OpenMappedExeConfiguration(arquivo, ConfigurationUserLevel.None);
            configuracao.AppSettings.Settings.Remove("UseCURL");
            configuracao.AppSettings.Settings.Add("UseCURL", valor);
            configuracao.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            RuntimeHelpers.RunClassConstructor(Type.GetType("System.Web.HttpRuntime, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", true).TypeHandle);
            var cliente = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, Activator.CreateInstance(cliente, true));
        }
    }
}
