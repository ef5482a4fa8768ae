/*
 * Describes the outcome of resending a note that was issued in contingency, pairing the operation
 * status with whether another resend should be tried. Autorizado and Denegado carry note data and
 * never ask for a resend. Of the fixed factories, RejeitadoSefazComProblemas is the only one that
 * asks for a resend, and Erro lets the caller choose. Sucesso and DeveReenviar are derived from
 * the two non-public status fields.
 */
using System.Text;
using System.Xml;
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace NotaConsumidor.EmissaoNota.Workflows
{
    public class RetornoReEmissaoNota : IResultadoReenvioNotaEmitidaEmContingencia
    {
        internal SituacaoOperacaoNota SituacaoOperacao { get; set; }

        /// <summary>
        /// Private, so only code inside this class, meaning the factories, can set it; other code
        /// reads it through DeveReenviar.
        /// </summary>
        private SituacaoReenvio SituacaoReenvio { get; set; }

        public bool Sucesso
        {
            get { return SituacaoOperacao == SituacaoOperacaoNota.Sucesso; }
        }

        public bool DeveReenviar
        {
            get { return SituacaoReenvio == SituacaoReenvio.DeveReenviar; }
        }

        public static RetornoReEmissaoNota Autorizado(string chave, string motivo, string protocolo, string dataHoraAutorizacao, decimal totalTributos, string qrCode, string urlConsultaSefaz, XmlDocument xmlNFCe)
        {
            return new RetornoReEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Sucesso,
                    SituacaoReenvio = SituacaoReenvio.NaoDeveReenviar,
                    Motivo = motivo,
                    DadosNota = new RetornoEmissaoDadosNota(chave, protocolo, dataHoraAutorizacao, totalTributos, qrCode, urlConsultaSefaz, xmlNFCe)
                };
        }

        public static RetornoReEmissaoNota Denegado(string chave, string motivo, string protocolo, string dataHoraAutorizacao, decimal totalTributos, string qrCode, string urlConsultaSefaz, XmlDocument xmlNFCe)
        {
            return new RetornoReEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Denegado,
                    SituacaoReenvio = SituacaoReenvio.NaoDeveReenviar,
                    Motivo = motivo,
                    DadosNota = new RetornoEmissaoDadosNota(chave, protocolo, dataHoraAutorizacao, totalTributos, qrCode, urlConsultaSefaz, xmlNFCe)
                };
        }

        /// <summary>
        /// Builds exactly the same state as RejeitadoDiferencaChaveAcesso: an error with no resend
        /// and no note data.
        /// </summary>
        public static RetornoReEmissaoNota Rejeitado(string motivo)
        {
            return new RetornoReEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Erro,
                    SituacaoReenvio = SituacaoReenvio.NaoDeveReenviar,
                    Motivo = motivo,
                };
        }

        public static RetornoReEmissaoNota RejeitadoDiferencaChaveAcesso(string descricao)
        {
            return new RetornoReEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Erro,
                    SituacaoReenvio = SituacaoReenvio.NaoDeveReenviar,
                    Motivo = descricao,
                };
        }

        /// <summary>
        /// The one fixed factory that sets DeveReenviar, so a caller checking that property gets
        /// true for this case.
        /// </summary>
        public static RetornoReEmissaoNota RejeitadoSefazComProblemas(string motivo)
        {
            return new RetornoReEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Erro,
                    SituacaoReenvio = SituacaoReenvio.DeveReenviar,
                    Motivo = motivo,
                };
        }

        /// <summary>
        /// The resend flag comes from the caller, so the same kind of error can be marked either
        /// retryable or final.
        /// </summary>
        public static RetornoReEmissaoNota Erro(string descricao, SituacaoReenvio situacao)
        {
            return new RetornoReEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Erro,
                    SituacaoReenvio = situacao,
                    Motivo = descricao,
                };
        }

        public string Motivo { get; private set; }
        /// <summary>
        /// Null for every rejection and error factory; only Autorizado and Denegado fill it.
        /// </summary>
        public IDadosNotaGerada DadosNota { get; private set; }
        public override string ToString()
        {
            StringBuilder retorno = new StringBuilder();
            retorno.AppendLine("Situação Operação: " + SituacaoOperacao);
            // Prints the derived boolean rather than the SituacaoReenvio value itself.
            retorno.AppendLine("Deve Reenviar: " + DeveReenviar);
            retorno.AppendLine("Descrição: " + Motivo);
            retorno.AppendLine("Dados Emissao: " + DadosNota);
            return retorno.ToString();
        }
    }
}
