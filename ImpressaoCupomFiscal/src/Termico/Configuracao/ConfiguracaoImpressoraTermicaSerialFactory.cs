/*
 * Supplies the default serial port settings for thermal printers: 9600 bits per second, 8 data
 * bits, one stop bit and no parity. Each call returns a new mutable instance of the private
 * settings class, so a caller that changes one instance does not change the defaults returned
 * later.
 */
using PontoDeVenda.Dominio.Impressao;

namespace ImpressaoCupomFiscal.Impressao.CupomFiscal.Termico.Configuracao {

    class ConfiguracaoImpressoraTermicaSerialFactory : IConfiguracaoImpressoraTermicaSerialFactory {

        public IConfiguracaoImpressoraTermicaSerial ConfiguracaoPadrao() {
            return new ConfiguracaoImpressoraTermicaSerial {
                BitsPorSegundo = 9600,
                BitsDados = 8,
                BitsParada = TipoBitParada.UM,
                Paridade = TipoParidade.NENHUMA
            };
        }

        private class ConfiguracaoImpressoraTermicaSerial : IConfiguracaoImpressoraTermicaSerial {
            public int BitsPorSegundo { get; set; }

            public int BitsDados { get; set; }

            public TipoBitParada BitsParada { get; set; }

            public TipoParidade Paridade { get; set; }

        }
    }
}
