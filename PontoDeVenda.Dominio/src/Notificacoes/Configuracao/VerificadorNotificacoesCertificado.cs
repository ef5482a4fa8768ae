/*
 * Produces the certificate expiry warning text. Whole dates are compared, so the time of day never
 * changes the day count.
 */
using System;
using PontoDeVenda.Dominio.Certificados;

namespace PontoDeVenda.Dominio.Notificacoes.Configuracao
{
    /// <summary>
    /// Warns when the active certificate has expired or expires within 30 days; null otherwise,
    /// also when there is no certificate.
    /// </summary>
    internal class VerificadorNotificacoesCertificado : IVerificadorNotificacoesCertificado
    {
        private const int DiasAvisoExpiracao = 30;

        private readonly IRepositorioCertificados repositorioCertificados;

        public VerificadorNotificacoesCertificado(IRepositorioCertificados repositorioCertificados)
        {
            this.repositorioCertificados = repositorioCertificados;
        }

        public string ObterNotificacoesParaExpiracaoDeCertificado()
        {
            var certificado = repositorioCertificados.ObterCertificadoAtual();
            if (certificado == null)
                return null;

            // Both sides are dates at midnight: expiring tomorrow gives 1, today gives 0 and
            // yesterday gives -1.
            var dias = (certificado.DataExpiracao.Date - DateTime.Today).Days;
            // Only a negative count means expired. A certificate expiring today (0) still gets the
            // countdown message, reading 0 dia(s).
            if (dias < 0)
                return string.Format("O certificado digital expirou em {0:dd/MM/yyyy}. Cadastre um novo certificado.", certificado.DataExpiracao);

            // The bound is inclusive: 30 days away warns, while 31 returns null.
            if (dias <= DiasAvisoExpiracao)
                return string.Format("O certificado digital expira em {0} dia(s), em {1:dd/MM/yyyy}.", dias, certificado.DataExpiracao);

            return null;
        }
    }
}
