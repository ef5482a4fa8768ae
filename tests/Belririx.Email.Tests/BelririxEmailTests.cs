/*
 * Tests the e-mail classes against the local SMTP server that ServidorSmtp starts once for the
 * assembly. They cover the credential parser, the validator that sends a test message, and how the
 * sender handles a missing sender and an invalid recipient. The tests read the list of messages
 * that server has recorded, so the list is emptied before each test. The fixture is not run in
 * parallel, so mail from another test cannot show up in the list.
 */
using System.Collections.Generic;
using Belririx.Core.Exceptions.BelririxCommons.Email;
using Belririx.Email.Entidades;
using Belririx.Email.Enum;
using NUnit.Framework;

namespace Belririx.Email.Tests
{
    [TestFixture]
    [NonParallelizable]
    public class BelririxEmailTests
    {
        [SetUp]
        public void LimparMensagens()
        {
            ServidorSmtp.Mensagens.Clear();
        }

        [Test]
        public void CredencialComPontoEVirgulaSeparaEnderecoDoLogin()
        {
            var analisador = new AnalisadorCredencialEmail();

            var composta = analisador.Analisar("loja@exemplo.com.br;usuario;smtp");
            Assert.AreEqual("loja@exemplo.com.br;usuario", composta.Address);
            Assert.AreEqual("smtp", composta.Login);

            // With no semicolon, the whole text serves as both address and login.
            var simples = analisador.Analisar("loja@exemplo.com.br");
            Assert.AreEqual("loja@exemplo.com.br", simples.Address);
            Assert.AreEqual("loja@exemplo.com.br", simples.Login);
        }

        [Test]
        public void ValidadorEnviaEmailDeTesteOuDizQueFalhou()
        {
            var validador = new ValidadorEmail(new AnalisadorCredencialEmail());

            // A true result must go with a real delivered message, and its Subject header shows
            // that the message is the validator's test mail.
            Assert.IsTrue(validador.ValidarEmail("127.0.0.1", ServidorSmtp.Porta, "loja@exemplo.com.br", "senha"));
            StringAssert.Contains("Subject: Teste de email", ServidorSmtp.AguardarMensagens(1)[0]);

            // A port with nothing listening makes the send fail, and the validator reports this as
            // false instead of throwing.
            Assert.IsFalse(validador.ValidarEmail("127.0.0.1", ServidorSmtp.PortaSemServidor(), "loja@exemplo.com.br", "senha"));
        }

        [Test]
        public void EnviadorSemRemetenteNaoEnvia()
        {
            // Constructing with an empty sender succeeds; the exception is expected only from
            // EnviarEmail.
            var enviador = new EnviadorEmail("", "Loja", "senha", "127.0.0.1", ServidorSmtp.Porta, false, new BelririxSmtpClient());

            Assert.Throws<RemetenteEmailNaoInformadoException>(() => enviador.EnviarEmail("cliente@exemplo.com.br", "Assunto", "Corpo"));
        }

        [Test]
        public void EnderecoInvalidoEhIgnoradoEOsOutrosRecebemComAnexo()
        {
            var enviador = new EnviadorEmail("loja@exemplo.com.br", "Loja", "senha", "127.0.0.1", ServidorSmtp.Porta, false, new BelririxSmtpClient());
            var anexo = new AnexoEmail("nota.xml", System.Text.Encoding.UTF8.GetBytes("<nfeProc/>"), TipoArquivo.Xml);

            // One of the two recipients is not an e-mail address; the send must still go through
            // for the other one.
            enviador.EnviarEmail(new EmailEnvio(new List<string> { "invalido", "cliente@exemplo.com.br" }, "Nota", "Corpo", new List<IAnexoEmail> { anexo }));

            // Waits for exactly one message. It must name the valid recipient and the attachment
            // file, and it must not contain "invalido" anywhere.
            var mensagem = ServidorSmtp.AguardarMensagens(1)[0];
            StringAssert.Contains("cliente@exemplo.com.br", mensagem);
            StringAssert.DoesNotContain("invalido", mensagem);
            StringAssert.Contains("nota.xml", mensagem);
        }
    }
}
