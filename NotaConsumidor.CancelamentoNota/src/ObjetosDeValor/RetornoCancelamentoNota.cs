/*
 * Immutable result built only through three factory methods, since all setters are private. Each
 * factory fixes Sucesso and PodeSolicitarCancelamentoNovamente, and ToString dumps all fields for
 * logs.
 */
using System.Text;
using System.Xml;
using PontoDeVenda.Dominio.Cancelamentos;

namespace NotaConsumidor.CancelamentoNota.ObjetosDeValor
{
    /// <summary>
    /// Resultado do cancelamento devolvido ao ponto de venda. Só um cancelamento rejeitado por
    /// prazo não pode ser pedido de novo.
    /// </summary>
    public class RetornoCancelamentoNota : IResultadoCancelamentoNota
    {
        public bool Sucesso { get; private set; }

        public string Motivo { get; private set; }

        public string Protocolo { get; private set; }

        public bool PodeSolicitarCancelamentoNovamente { get; private set; }

        public XmlDocument Xml { get; private set; }

        /// <summary>
        /// The only factory that sets Sucesso, Protocolo and Xml;
        /// PodeSolicitarCancelamentoNovamente stays false.
        /// </summary>
        public static RetornoCancelamentoNota Autorizado(string motivo, string protocolo, XmlDocument xmlProcEvento)
        {
            return new RetornoCancelamentoNota
            {
                Sucesso = true,
                Motivo = motivo,
                Protocolo = protocolo,
                Xml = xmlProcEvento
            };
        }

        /// <summary>
        /// Unsuccessful, with a retry allowed.
        /// </summary>
        public static RetornoCancelamentoNota Erro(string motivo)
        {
            return new RetornoCancelamentoNota
            {
                Motivo = motivo,
                PodeSolicitarCancelamentoNovamente = true
            };
        }

        /// <summary>
        /// Both flags stay false, so no retry is offered.
        /// </summary>
        public static RetornoCancelamentoNota RejeitadoForaDoPrazo(string motivo)
        {
            return new RetornoCancelamentoNota
            {
                Motivo = motivo
            };
        }

        public override string ToString()
        {
            var retorno = new StringBuilder();
            retorno.AppendLine("Sucesso: " + Sucesso);
            retorno.AppendLine("Motivo: " + Motivo);
            retorno.AppendLine("Protocolo: " + Protocolo);
            retorno.AppendLine("Pode Solicitar Novamente: " + PodeSolicitarCancelamentoNovamente);
            // A null Xml prints as an empty value instead of throwing.
            retorno.AppendLine("XML: " + (Xml != null ? Xml.OuterXml : string.Empty));
            return retorno.ToString();
        }
    }
}
