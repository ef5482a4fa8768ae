/*
 * Supplies the default serial settings used when a thermal printer talks over a serial port.
 */
using PontoDeVenda.Dominio.Impressao;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico.Configuracao
{
    internal interface IConfiguracaoImpressoraTermicaSerialFactory
    {
        IConfiguracaoImpressoraTermicaSerial ConfiguracaoPadrao();        
    }
}
