/*
 * Printer settings as posted by the form. Choices backed by enums are stored as nullable ints and
 * exposed through casting properties, and the serial port parameters sit beside the printer
 * selection. LimparConfiguracao sets the settings back to their default state.
 */
using PontoDeVenda.Dominio.Impressao;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class ConfiguracaoImpressoraDadosModel
    {
        public int? FormaImpressao { get; set; }
        /// <summary>
        /// Null stays null. Any other int is cast without a range check, so values outside the enum
        /// still come through.
        /// </summary>
        public FormaImpressao? FormaImpressaoEnum => (FormaImpressao?) FormaImpressao;

        public int? CaracteresPorLinha { get; set; }

        public string ImpressoraSelecionada { get; set; }

        public IList<ImpressoraMarca> Impressoras { get; set; }

        public bool EhImpressoraSerial { get; set; }

        public string Porta { get; set; }

        public int? BitsPorSegundo { get; set; }

        public int? BitsDados { get; set; }

        public int? BitsParada { get; set; }

        public TipoBitParada? BitsParadaEnum => (TipoBitParada?) BitsParada;

        public int? Paridade { get; set; }

        public TipoParidade? ParidadeEnum => (TipoParidade?) Paridade;

        public int Marca { get; set; }

        public int Modelo { get; set; }

        public string OutrosMarca { get; set; }

        public string OutrosModelo { get; set; }

        /// <summary>
        /// This method can be overridden. The print form goes back to NotaFiscalConsumidor, while
        /// Marca, Modelo, OutrosMarca, OutrosModelo and Impressoras are left as they are.
        /// </summary>
        public virtual void LimparConfiguracao()
        {
            FormaImpressao = (int) Dominio.Impressao.FormaImpressao.NotaFiscalConsumidor;
            Porta = null;
            EhImpressoraSerial = false;
            ImpressoraSelecionada = null;
            CaracteresPorLinha = null;
            BitsPorSegundo = null;
            BitsDados = null;
            BitsParada = null;
            Paridade = null;
        }
    }
}
