using System;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;

namespace NotaConsumidor.EmissaoNota.TransmissaoSefaz
{
    /// <summary>
    /// Retorna texto com informativos do erro ao transmitir uma nota para a sefaz.
    /// </summary>
    internal class ErroDeTransmissao
    {
        /// <summary>
        /// Obtém erro para quando ocorrer um erro na criação do lote de nota para ser transmitido para a Sefaz.
        /// </summary>
        /// <param name="ex">Exceção ocorrida ao gerar lote da nota.</param>
        public static NotaDoConsumidorException ErroAoGerarLoteParaNota(Exception ex)
        {
            // The exception is formatted into the message text and is not attached as
            // InnerException, unlike the other two builders here.
            return new NotaDoConsumidorException(
                string.Format("Erro ao gerar lote para a nota. {0}", ex));
        }

        /// <summary>
        /// Obtém erro para quando ocorrer um erro inesperado ao tentar transmitir a nota para a sefaz.
        /// </summary>
        /// <param name="ex">Exceção ocorrida ao transmitir a nota para sefaz.</param>
        public static NotaDoConsumidorException ErroInesperadoAoTransmitirNotaParaSefaz(Exception ex)
        {
            // The original exception is kept as InnerException so its stack trace survives.
            return new NotaDoConsumidorException(
                $"Ocorreu um erro inesperado ao transmitir a nota para Sefaz.", ex);
        }

        /// <summary>
        /// Obtém o erro para quando ocorrer uma exceção ao processar a resposta da comunicação.
        /// </summary>
        /// <typeparam name="TE">Tipo da lista de eventos que pode retornar no binding.</typeparam>
        /// <typeparam name="T">Tipo do binding de retorno da sefaz.</typeparam>
        /// <param name="resposta">Resposta contendo os erros para montar a mensagem de exceção.</param>
        /// <param name="ex">Exceção ocorrida ao processar a resposta da comunicação.</param>
        /// <returns>Exceção ocorrida</returns>
        public static NotaDoConsumidorException ErroAoProcessarResposta<TE, T>(InfConsultaWs<T,TE> resposta, Exception ex)
        {
            // A more specific subtype is returned so callers can tell a failure after the service
            // answered from one before sending. The reply is placed in the message through its
            // ToString.
            return new ErroAposComunicacaoSefazException(
                $"Erro ao processar resposta da sefaz. {resposta}. ",
                ex);
        }
    }
}
