/*
 * Result types handed back to the point of sale after an unused invoice is processed.
 * RetornoNotaNaoUtilizada keeps two internal states, what was done and whether to retry, and
 * exposes them as booleans through IResultadoNotaNaoUtilizada. Its three factory methods set
 * consistent combinations of both states. The nested sale, cancellation and voiding records carry
 * SEFAZ protocols and XML, and every ToString produces multi-line text for the debug log.
 */
using System.Text;
using System.Xml;
using PontoDeVenda.Dominio.NotaNaoUtilizada;

namespace NotaConsumidor.NotaNaoUtilizada.Wokflows
{
    /// <summary>
    /// Erro covers query failures, SEFAZ outages, rejections and unrecognized responses alike.
    /// </summary>
    internal enum SituacaoOperacaoNotaNaoUtilizada
    {
        CancelamentoEnviado,
        InutilizacaoEnviada,
        Erro
    }

    /// <summary>
    /// Only Erro results can carry DeveReenviar, because both success factories fix
    /// NaoDeveReenviar.
    /// </summary>
    internal enum SituacaoReenvioNotaNaoUtilizada
    {
        DeveReenviar,//por problema de comunicação com a SEFAZ
        NaoDeveReenviar
    }

    public class RetornoNotaNaoUtilizada : IResultadoNotaNaoUtilizada
    {
        internal SituacaoOperacaoNotaNaoUtilizada SituacaoOperacao { get; set; }

        internal SituacaoReenvioNotaNaoUtilizada SituacaoReenvio { get; set; }

        /// <summary>
        /// Also true when the status query found the invoice already cancelled, since that path
        /// builds its result with Cancelado too.
        /// </summary>
        public bool FoiSolicitadoCancelamento
        {
            get { return SituacaoOperacao == SituacaoOperacaoNotaNaoUtilizada.CancelamentoEnviado; }
        }

        public bool FoiSolicitadaInutilizacao
        {
            get { return SituacaoOperacao == SituacaoOperacaoNotaNaoUtilizada.InutilizacaoEnviada; }
        }

        /// <summary>
        /// False for every success and for SEFAZ rejections. True for query failures, outages,
        /// unrecognized responses and exceptions raised while reading a response.
        /// </summary>
        public bool DeveReenviar
        {
            get { return SituacaoReenvio == SituacaoReenvioNotaNaoUtilizada.DeveReenviar; }
        }

        /// <summary>
        /// Filled when the invoice was found authorized and a cancellation event was sent. It stays
        /// null for voiding, for an already cancelled invoice and for errors raised before the
        /// event.
        /// </summary>
        public IResultadoVenda DadosVenda { get; set; }

        public IResultadoCancelamento DadosCancelamento { get; set; }

        public IResultadoInutilizacao DadosInutilizacao { get; set; }

        /// <summary>
        /// Set only by Erro. Success results leave it null and keep their reason inside
        /// DadosCancelamento or DadosInutilizacao.
        /// </summary>
        public string Motivo { get; set; }

        /// <summary>
        /// An accepted cancellation is final, so resending is disabled. resultadoAutorizacao is
        /// null when the cancellation was only found by the status query.
        /// </summary>
        internal static RetornoNotaNaoUtilizada Cancelado(string motivo, string protocolo, XmlDocument xmlCancelamento, IResultadoVenda resultadoAutorizacao = null)
        {
            var retorno = new RetornoNotaNaoUtilizada();
            retorno.SituacaoOperacao = SituacaoOperacaoNotaNaoUtilizada.CancelamentoEnviado;
            retorno.SituacaoReenvio = SituacaoReenvioNotaNaoUtilizada.NaoDeveReenviar;
            retorno.DadosCancelamento = DadosRetornoCancelamento.Homologado(motivo, protocolo, xmlCancelamento);
            retorno.DadosVenda = resultadoAutorizacao;

            return retorno;
        }

        /// <summary>
        /// Reached only for numbers SEFAZ did not report as authorized, so no sale data is
        /// attached.
        /// </summary>
        internal static RetornoNotaNaoUtilizada Inutilizada(string motivo, string protocolo, XmlDocument xmlInutilizacao)
        {
            var retorno = new RetornoNotaNaoUtilizada();
            retorno.SituacaoOperacao = SituacaoOperacaoNotaNaoUtilizada.InutilizacaoEnviada;
            retorno.SituacaoReenvio = SituacaoReenvioNotaNaoUtilizada.NaoDeveReenviar;
            retorno.DadosInutilizacao = DadosRetornoInutilizacao.Homologado(motivo, protocolo, xmlInutilizacao);

            return retorno;
        }

        /// <summary>
        /// The caller chooses the resend state. DadosCancelamento and DadosInutilizacao stay null,
        /// while sale data may still travel with a rejected cancellation.
        /// </summary>
        internal static RetornoNotaNaoUtilizada Erro(string motivo, SituacaoReenvioNotaNaoUtilizada situacaoReenvio, IResultadoVenda resultadoAutorizacao = null)
        {
            var retorno = new RetornoNotaNaoUtilizada();
            retorno.SituacaoOperacao = SituacaoOperacaoNotaNaoUtilizada.Erro;
            retorno.SituacaoReenvio = situacaoReenvio;
            retorno.Motivo = motivo;
            retorno.DadosVenda = resultadoAutorizacao;

            return retorno;
        }

        /// <summary>
        /// A null nested record concatenates as empty text, so missing data prints as blanks
        /// instead of throwing. Motivo is not included.
        /// </summary>
        public override string ToString()
        {
            var retorno = new StringBuilder();
            retorno.AppendLine("Retorno Nota Não Utilizada: ");
            retorno.AppendLine("Situação Operacao: " + SituacaoOperacao);
            retorno.AppendLine("Situacao Reenvio: " + SituacaoReenvio);
            retorno.AppendLine("Dados da Venda: " + DadosVenda);
            retorno.AppendLine("Dados de Cancelamento: " + DadosCancelamento);
            retorno.AppendLine("Dados de Inutilizacao" + DadosInutilizacao);

            return retorno.ToString();
        }
    }

    /// <summary>
    /// Authorization data copied from the status query, so the point of sale keeps the original
    /// key, protocol and XML alongside the cancellation.
    /// </summary>
    public class DadosRetornoVenda : IResultadoVenda
    {
        public string Chave { get; set; }
        public string Protocolo { get; set; }
        public string DataHoraAutorizacao { get; set; }
        public XmlDocument Xml { get; set; }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("Chave: " + Chave);
            builder.AppendLine("Protocolo: " + Protocolo);
            // Guarded so that a record without XML still prints.
            builder.AppendLine("XML: " + (Xml != null ? Xml.OuterXml : string.Empty));

            return builder.ToString();
        }
    }

    public class DadosRetornoCancelamento : IResultadoCancelamento
    {
        public bool Sucesso { get; set; }
        public string Motivo { get; set; }
        public string Protocolo { get; set; }
        public XmlDocument Xml { get; set; }

        /// <summary>
        /// Always marks success, because it is only called from the Cancelado factory, which
        /// handles accepted cancellations.
        /// </summary>
        public static DadosRetornoCancelamento Homologado(string motivo, string protocolo, XmlDocument xmlInutilizacao)
        {
            var retorno = new DadosRetornoCancelamento();
            retorno.Sucesso = true;
            retorno.Motivo = motivo;
            retorno.Protocolo = protocolo;
            retorno.Xml = xmlInutilizacao;

            return retorno;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("Sucesso: " + Sucesso);
            builder.AppendLine("Motivo: " + Motivo);
            builder.AppendLine("Protocolo: " + Protocolo);
            builder.AppendLine("XML: " + (Xml != null ? Xml.OuterXml : string.Empty));

            return builder.ToString();
        }
    }

    public class DadosRetornoInutilizacao : IResultadoInutilizacao
    {
        public bool Sucesso { get; set; }
        public string Motivo { get; set; }
        public string Protocolo { get; set; }
        public XmlDocument Xml { get; set; }

        /// <summary>
        /// Same shape as the cancellation record. Sucesso is true because only accepted voiding
        /// requests reach this factory.
        /// </summary>
        public static DadosRetornoInutilizacao Homologado(string motivo, string protocolo, XmlDocument xmlInutilizacao)
        {
            var retorno = new DadosRetornoInutilizacao();
            retorno.Sucesso = true;
            retorno.Motivo = motivo;
            retorno.Protocolo = protocolo;
            retorno.Xml = xmlInutilizacao;

            return retorno;
        }
        
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("Sucesso: " + Sucesso);
            builder.AppendLine("Motivo: " + Motivo);
            builder.AppendLine("Protocolo: " + Protocolo);
            builder.AppendLine("XML: " + (Xml != null ? Xml.OuterXml : string.Empty));

            return builder.ToString();
        }
    }
}
