/*
 * Thermal receipt contract. One method prints from a command; the other prints a test using a
 * printer configuration passed in by the caller.
 */
using PontoDeVenda.Dominio.Configuracoes.Entidades;

namespace PontoDeVenda.Dominio.CupomFiscal.Termico
{
    public interface IGeradorCupomFiscalTermico
    {
        void ImprimirCupomFiscalTermico(ComandoImprimirCupomFiscal comandoImprimirCupomFiscal);
        void TestarImpressaoTermica(ComandoImprimirCupomFiscal comandoImprimirCupomFiscal,
            IConfiguracaoImpressoraTermica configuracaoDeTeste);
    }
}
