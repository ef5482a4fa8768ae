/*
 * Wraps the company record as the payload of the first send phase.
 */
using PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Fases
{
    public class PrimeiraFaseDeEnvio
    {
        public EmpresaGalnovanViewModel Empresa { get; set; }

        public PrimeiraFaseDeEnvio(EmpresaGalnovanViewModel empresa)
        {
            this.Empresa = empresa;
        }
    }
}
