/*
 * Builds the exceptions of the SEFAZ transport. Each one embeds the request record's string form
 * and the cause's message in a Portuguese text, and keeps the cause as its inner exception.
 */
using System;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.Endereco;
using NotaConsumidor.Dominio.Erros;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    /// <summary>
    /// Errors of the SEFAZ transport. Those raised before the message left are
    /// NotaDoConsumidorException; those raised after are ErroAposComunicacaoSefazException.
    /// </summary>
    public static class ErroDeComunicacao
    {
        /// <summary>
        /// Reports a missing web service address, naming the ambiente, the service and the UF.
        /// </summary>
        public static NotaDoConsumidorException UrlDaSefazNaoConfigurada(TipoAmbiente tipoAmbiente, TipoWebService tipoWebService, Estado estado)
        {
            return new NotaDoConsumidorException(string.Format(
                "Endereço do web service da Sefaz não configurado. Ambiente: {0}, serviço: {1}, UF: {2}.", tipoAmbiente, tipoWebService, estado));
        }

        /// <summary>
        /// ComunicadorWebService raises this for setup failures and for connection failures that
        /// stop before the message is sent.
        /// </summary>
        public static NotaDoConsumidorException ErroAntesDoEnvio(object infConsulta, Exception ex)
        {
            return new NotaDoConsumidorException(string.Format("Não foi possível enviar a mensagem para a Sefaz. {0}. {1}", infConsulta, ex.Message), ex);
        }

        public static ErroAposComunicacaoSefazException ErroAposEnvio(object infConsulta, Exception ex)
        {
            // Used once the message may have reached SEFAZ, including when the answer arrived but
            // cannot be read.
            return new ErroAposComunicacaoSefazException(string.Format("Erro na comunicação com a Sefaz após o envio da mensagem. {0}. {1}", infConsulta, ex.Message), ex);
        }
    }
}
