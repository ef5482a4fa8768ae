/*
 * Supplies the current migration step and the data each of the three steps sends; Integrar asks
 * for the step first, then fetches only that step's data.
 */
using PontoDeVenda.IntegracaoGalnovan.Contratos.Fases;
using PontoDeVenda.IntegracaoGalnovan.Repositorios;

namespace PontoDeVenda.IntegracaoGalnovan.Servicos
{
    public interface IObterDadosServico
    {
        FaseAtual ObterFaseDaIntegracao();

        PrimeiraFaseDeEnvio ObterDadosParaPrimeiraFaseDeMigração();

        SegundaFaseDeEnvio ObterDadosParaSegundaFaseDeMigração();

        TerceiraFaseDeEnvio ObterDadosParaTerceiraFaseDeMigração();
    }
}
