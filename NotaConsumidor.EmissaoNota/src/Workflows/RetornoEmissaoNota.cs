/*
 * Describes the outcome of issuing an invoice through two fields: the operation status and what
 * happens to the invoice number. Static factories fill them. Authorized, offline-authorized and
 * denied results all mark the number as Utilizado and carry the note data. Erro carries no note
 * data and lets the caller decide the number's destination. Callers read NotaEmitidaComSucesso and
 * DeveReutilizarNumeracao, which are derived from those two fields.
 */
using System.Text;
using System.Xml;
using NotaConsumidor.Dominio.ControleNumeracao;
using PontoDeVenda.Dominio.EmissaoNFCe;

namespace NotaConsumidor.EmissaoNota.Workflows
{
    internal class RetornoEmissaoNota : IResultadoEmissaoNota
    {
        /// <summary>
        /// Of the factories here, this is the only one that fills MensagemFinal; the other
        /// factories leave it null.
        /// </summary>
        public static RetornoEmissaoNota Autorizado(string chave, string motivo, string protocolo, string dataHoraAutorizacao, decimal totalTributos, string qrCode, string urlConsultaSefaz, XmlDocument xmlNFCe, string mensagemFinal)
        {
            return new RetornoEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Sucesso,
                    DestinoNumeracao = DestinoNumeracao.Utilizado,
                    Motivo = motivo,
                    DadosNota= new RetornoEmissaoDadosNota( chave, protocolo, dataHoraAutorizacao, totalTributos, qrCode, urlConsultaSefaz, xmlNFCe),
                    MensagemFinal = mensagemFinal
                };
        }

        /// <summary>
        /// Sets FoiEmContingencia and gives the note data a null protocol, since this factory takes
        /// no protocol argument; MensagemFinal stays null.
        /// </summary>
        public static RetornoEmissaoNota AutorizadoOffLine(string chave, string motivo, string dataHoraAutorizacao, decimal totalTributos, string qrCode, string urlConsultaSefaz, XmlDocument xmlNFCe)
        {
            return new RetornoEmissaoNota
                {
                    FoiEmContingencia = true,
                    SituacaoOperacao = SituacaoOperacaoNota.Sucesso,
                    DestinoNumeracao = DestinoNumeracao.Utilizado,
                    Motivo = motivo,
                    DadosNota= new RetornoEmissaoDadosNota( chave, null, dataHoraAutorizacao, totalTributos, qrCode, urlConsultaSefaz, xmlNFCe)
                };
        }

        /// <summary>
        /// SituacaoOperacao is Denegado, so NotaEmitidaComSucesso is false, yet the number is still
        /// marked Utilizado and DeveReutilizarNumeracao returns false.
        /// </summary>
        public static RetornoEmissaoNota Denegado(string chave, string motivo, string protocolo, string dataHoraAutorizacao, decimal totalTributos, string qrCode, string urlConsultaSefaz, XmlDocument xmlNFCe)
        {
            return new RetornoEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Denegado,
                    DestinoNumeracao = DestinoNumeracao.Utilizado,
                    Motivo = motivo,
                    DadosNota= new RetornoEmissaoDadosNota( chave, protocolo, dataHoraAutorizacao, totalTributos, qrCode, urlConsultaSefaz, xmlNFCe)
                };
        }

        /// <summary>
        /// DadosNota stays null here. The destination passed in decides DeveReutilizarNumeracao:
        /// SeraLiberado makes it true, and Utilizado makes it false.
        /// </summary>
        public static RetornoEmissaoNota Erro(DestinoNumeracao destinoNumeracao, string descricao)
        {
            return new RetornoEmissaoNota
                {
                    SituacaoOperacao = SituacaoOperacaoNota.Erro,
                    DestinoNumeracao = destinoNumeracao,
                    Motivo = descricao,
                };
        }

        public bool FoiEmContingencia { get; set; }
        public bool NotaEmitidaComSucesso
        {
            get { return SituacaoOperacao== SituacaoOperacaoNota.Sucesso; }
        }

        /// <summary>
        /// True only for SeraLiberado; any other destination returns false.
        /// </summary>
        public bool DeveReutilizarNumeracao
        {
            get { return DestinoNumeracao == DestinoNumeracao.SeraLiberado; }
        }

        public SituacaoOperacaoNota SituacaoOperacao{ get; set; }
        public DestinoNumeracao DestinoNumeracao{ get; set; }
        public string Motivo{ get; private set; }
        public string MensagemFinal{get; private set; }
        public IDadosNotaGerada DadosNota{ get; private set; }

        public override string ToString()
        {
            StringBuilder retorno = new StringBuilder();
            retorno.AppendLine("Situação Operação: " + SituacaoOperacao);
            retorno.AppendLine("Controle Numeração: " + DestinoNumeracao);
            retorno.AppendLine("Descrição: " + Motivo);
            // DadosNota is concatenated through its own ToString, so the nested multi-line text,
            // full XML included, is appended; when it is null, nothing follows the label.
            retorno.AppendLine("Dados Emissao: " + DadosNota);
            return retorno.ToString();
        }
    }
}
