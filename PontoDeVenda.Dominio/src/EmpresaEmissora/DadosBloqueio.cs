using System;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    /// <summary>
    /// Block data received for the company: after DataBloqueio the registers are hidden.
    /// </summary>
    public class DadosBloqueio
    {
        protected DadosBloqueio()
        {
        }

        public DadosBloqueio(bool onboardingCompleto, DateTime dataBloqueio)
        {
            OnboardingCompleto = onboardingCompleto;
            DataBloqueio = dataBloqueio;
        }

        public virtual DateTime? DataBloqueio { get; protected set; }

        public virtual bool? OnboardingCompleto { get; protected set; }
    }
}
