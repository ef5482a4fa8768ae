using System;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    /// <summary>
    /// View Model que contém os dados de bloqueio do Galnovan
    /// </summary>
    public class DadosBloqueioViewModel
    {
        /// <summary>
        /// Data de bloqueio do Galnovan
        /// </summary>
        public DateTime DataBloqueio { get; set; }

        /// <summary>
        /// Indica se está com os dados do onboarding completo
        /// </summary>
        public bool OnboardingCompleto { get; set; }
    }
}
