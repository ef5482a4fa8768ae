/*
 * Describes the serial line settings for a thermal printer: speed, data bits, stop bits and
 * parity.
 */
using PontoDeVenda.Dominio.Impressao;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico.Configuracao
{
    internal interface IConfiguracaoImpressoraTermicaSerial
    {
        int BitsPorSegundo { get; }
        int BitsDados { get; }
        TipoBitParada BitsParada { get; }
        TipoParidade Paridade { get; }
    }
}
