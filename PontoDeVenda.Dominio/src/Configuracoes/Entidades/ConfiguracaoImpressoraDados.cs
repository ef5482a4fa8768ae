/*
 * A plain settable holder that implements IConfiguracaoImpressoraTermica. Printing code therefore
 * reads these values straight from the configuration entity.
 */
using PontoDeVenda.Dominio.Impressao;

namespace PontoDeVenda.Dominio.Configuracoes.Entidades
{
    /// <summary>
    /// Printer settings kept in the configuration row, including the serial port parameters and the
    /// chosen brand and model.
    /// </summary>
    public class ConfiguracaoImpressoraDados : IConfiguracaoImpressoraTermica
    {
        public virtual FormaImpressao FormaImpressao { get; set; }

        /// <summary>
        /// Nullable, so a configuration may leave the line width unset.
        /// </summary>
        public virtual int? QuantidadeCaracteresPorLinha { get; set; }

        public virtual string Porta { get; set; }

        public virtual string NomeImpressora { get; set; }

        public virtual bool UsaComunicacaoSerial { get; set; }

        /// <summary>
        /// The serial parameters are all nullable, so a printer that does not use serial
        /// communication can leave them empty.
        /// </summary>
        public virtual int? BitsDados { get; set; }

        public virtual TipoBitParada? BitsParada { get; set; }

        public virtual int? BitsPorSegundo { get; set; }

        public virtual TipoParidade? Paridade { get; set; }

        /// <summary>
        /// Stored as plain integers rather than enums.
        /// </summary>
        public virtual int Marca { get; set; }

        public virtual int Modelo { get; set; }

        /// <summary>
        /// Free-text brand and model, kept alongside the numeric Marca and Modelo.
        /// </summary>
        public virtual string OutrosMarcaImpressora { get; set; }

        public virtual string OutrosModeloImpressora { get; set; }
    }
}
