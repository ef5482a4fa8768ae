/*
 * Checks that TestadorConexaoSmtp, pointed at a loopback port with nothing listening, throws
 * ErroVarejoException carrying the code of the SMTP-server-not-found error.
 */
using NUnit.Framework;
using Varejo.Core.Email;
using Varejo.Core.Excecoes;

namespace Belririx.Email.Tests
{
    [TestFixture]
    [NonParallelizable]
    public class TestadorConexaoSmtpTests
    {
        /// <summary>
        /// Fixed e-mail settings in which only the port varies, hence the one settable property.
        /// </summary>
        private class DadosEmail : IDadosEmail
        {
            public string EmailRemetente => "loja@exemplo.com.br";
            public string NomeRemetente => "Loja";
            public string UriServidorSmtp => "127.0.0.1";
            public string SenhaSmtp => "senha";
            public int PortaSmtp { get; set; }
            public bool UsaSsl => false;
        }

        [Test]
        public void ServidorSmtpForaDoArDaErroDeServidorNaoLocalizado()
        {
            var erro = Assert.Throws<ErroVarejoException>(() =>
                new TestadorConexaoSmtp().TestarConexao(new DadosEmail { PortaSmtp = ServidorSmtp.PortaSemServidor() }));

            // Error codes are compared instead of messages.
            Assert.AreEqual(ErrosVarejo.ConfiguracaoPDV.NaoFoiPossivelLocalizarServidorSmtp().Codigo, erro.ErroVarejo.Codigo);
        }
    }
}
