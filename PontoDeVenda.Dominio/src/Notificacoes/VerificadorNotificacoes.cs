/*
 * Gathers the pending notification texts into one list, in a fixed order with CSC configuration
 * first and certificate second.
 */
using System.Collections.Generic;
using System.Linq;
using PontoDeVenda.Dominio.Notificacoes.Configuracao;

namespace PontoDeVenda.Dominio.Notificacoes
{
    /// <summary>
    /// The configuration (CSC) and certificate notifications that apply.
    /// </summary>
    internal class VerificadorNotificacoes : IVerificadorNotificacoes
    {
        private readonly IVerificadorConfiguracaoCsc verificadorConfiguracaoCsc;
        private readonly IVerificadorNotificacoesCertificado verificadorNotificacoesCertificado;

        public VerificadorNotificacoes(IVerificadorConfiguracaoCsc verificadorConfiguracaoCsc,
            IVerificadorNotificacoesCertificado verificadorNotificacoesCertificado)
        {
            this.verificadorConfiguracaoCsc = verificadorConfiguracaoCsc;
            this.verificadorNotificacoesCertificado = verificadorNotificacoesCertificado;
        }

        public IList<string> ObterNotificacoes()
        {
            // Both verifiers are always called, and each returns one string or null. Nulls are
            // dropped, so the list holds zero to two entries and is empty, never null, when
            // nothing applies.
            return new[]
                {
                    verificadorConfiguracaoCsc.ObterNotificacoes(),
                    verificadorNotificacoesCertificado.ObterNotificacoesParaExpiracaoDeCertificado()
                }
                .Where(n => n != null)
                .ToList();
        }
    }
}
