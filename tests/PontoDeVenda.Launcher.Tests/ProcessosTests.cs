/*
 * Tests the launcher's process handling on Linux. The fixture itself implements
 * IGerenciadorProgresso and records each callback name in order, so tests compare the whole
 * sequence of progress steps. At setup a small C# program is compiled into the test folder as
 * ExecutorFalso.exe, and after IniciarProcesso the tests check whether port 3579 is in use. A
 * shell script, navegador.sh, writes its pid and arguments to files and then sleeps, so the tests
 * can see what was launched and whether it was ended. Before each test the step list and these
 * files are cleared.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.CSharp;
using NUnit.Framework;
using PontoDeVenda.Launcher.Gerenciamento;
using PontoDeVenda.Launcher.Processos;
using PontoDeVenda.Launcher.Rede;

namespace PontoDeVenda.Launcher.Tests
{
    public class ProcessosTests : IGerenciadorProgresso
    {
        /// <summary>
        /// Filled by the four progress callbacks below and cleared in Limpar before each test.
        /// </summary>
        private readonly List<string> passos = new List<string>();
        public void IniciandoPdv() { passos.Add("IniciandoPdv"); }
        public void IniciandoChrome() { passos.Add("IniciandoChrome"); }
        public void ErroAoIniciar() { passos.Add("ErroAoIniciar"); }
        public void SucessoAoIniciar() { passos.Add("SucessoAoIniciar"); }

        // A tiny managed program that runs until killed; with no argument it listens on 3579 as the executor does.
        private static void CompilarServidor(string caminho)
        {
            // Only System.dll is referenced, and GenerateExecutable writes an .exe to caminho.
            // Thread.Sleep(-1) blocks forever, so the program ends only when killed.
            var resultado = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { "System.dll" }, caminho) { GenerateExecutable = true },
                "class S { static void Main(string[] a) { if (a.Length == 0) new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 3579).Start(); System.Threading.Thread.Sleep(-1); } }");
            // Any compile error fails the setup and reports the errors.
            Assert.That(resultado.Errors, Is.Empty);
        }

        [OneTimeSetUp]
        public void Preparar()
        {
            // The relative file names used below resolve against the test folder.
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            CompilarServidor("ExecutorFalso.exe");
        }

        [SetUp]
        public void Limpar()
        {
            passos.Clear();
            // File.Delete does not throw for a missing file. Deleting navegador.sh means no
            // browser script exists unless a test writes one.
            File.Delete("navegador.sh");
            File.Delete("navegador.args");
            File.Delete("navegador.pid");
        }

        [Test]
        public void PortaTcp_EmUsoSoEnquantoAlguemEscuta()
        {
            var servidor = new TcpListener(IPAddress.Loopback, 0);
            servidor.Start();
            var porta = new PortaTcp(((IPEndPoint)servidor.LocalEndpoint).Port);
            Assert.That(porta.EstahEmUso(), Is.True);

            servidor.Stop();
            Assert.That(porta.EstahEmUso(), Is.False);
        }

        [Test]
        public void ProcessoLauncher_OutraCopiaDoMesmoProgramaEstahExecutando()
        {
            // The copy gets the test runner's own process name and sits in a fresh temp folder, so
            // it runs as a second program with the same name.
            var copia = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), Process.GetCurrentProcess().ProcessName + ".exe");
            Directory.CreateDirectory(Path.GetDirectoryName(copia));
            CompilarServidor(copia);
            // Passing an argument keeps the copy from listening on 3579; it only sleeps.
            var processo = Process.Start(copia, "espera");
            try
            {
                // Gives the new process time to appear before the check.
                Thread.Sleep(500);
                Assert.That(new ProcessoLauncher().EstahExecutando(), Is.True);
            }
            finally
            {
                // Runs even if the assertion fails, so the copy is always killed and its folder
                // removed.
                processo.Kill();
                Directory.Delete(Path.GetDirectoryName(copia), true);
            }
        }

        [Test]
        public void GerenciadorProcessosExternos_IniciaExecutorENavegadorNaPaginaDeleEEncerraOsDois()
        {
            // The browser's exit calls Application.Exit, which under Mono needs an X display.
            Assert.That(Environment.GetEnvironmentVariable("DISPLAY"), Is.Not.Null.And.Not.Empty, "run under xvfb-run");
            // The script records its pid and each argument on its own line. exec replaces the
            // shell with sleep, so the recorded pid belongs to the process that keeps running.
            File.WriteAllText("navegador.sh", "#!/bin/sh\necho $$ > navegador.pid\nprintf '%s\\n' \"$@\" > navegador.args\nexec sleep 60\n");
            Process.Start("chmod", "+x navegador.sh").WaitForExit();
            var gerenciador = new GerenciadorProcessosExternos();

            gerenciador.IniciarProcessos(this);

            Assert.That(passos, Is.EqualTo(new[] { "IniciandoPdv", "IniciandoChrome", "SucessoAoIniciar" }));
            Assert.That(new PortaTcp(3579).EstahEmUso(), Is.True);
            // The browser starts on its own, so this waits up to 5 seconds (50 × 100 ms) for the
            // arguments file to appear.
            for (var i = 0; i < 50 && !File.Exists("navegador.args"); i++) Thread.Sleep(100);
            Assert.That(File.ReadAllLines("navegador.args"), Does.Contain("--app=http://localhost:3579/#/"));

            gerenciador.EncerrarProcessos();

            Assert.That(new PortaTcp(3579).EstahEmUso(), Is.False);
            // On Linux a /proc/<pid> folder exists only while that process is alive, so its
            // absence shows the browser was ended.
            Assert.That(Directory.Exists("/proc/" + File.ReadAllText("navegador.pid").Trim()), Is.False);
        }

        [Test]
        public void GerenciadorProcessosExternos_NavegadorAusenteEhErroAoIniciar()
        {
            // navegador.sh was deleted in Limpar, so starting the browser fails. The port check
            // then shows that nothing is left listening on 3579.
            var gerenciador = new GerenciadorProcessosExternos();

            gerenciador.IniciarProcessos(this);
            gerenciador.EncerrarProcessos();

            Assert.That(passos, Is.EqualTo(new[] { "IniciandoPdv", "IniciandoChrome", "ErroAoIniciar" }));
            Assert.That(new PortaTcp(3579).EstahEmUso(), Is.False);
        }
    }
}
