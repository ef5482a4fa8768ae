/*
 * Factory methods for the exceptions raised by the note query; each keeps the caught exception as
 * the inner exception.
 */
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.ConsultaNota.TransmissaoSefaz.ObjetosDeValor;
using NotaConsumidor.Dominio.Erros;
using System;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz
{
    class ErroDeTransmissao
    {
        public static NotaDoConsumidorException ErroInesperadoAoTransmitirConsultaDeNotaParaSefaz(Exception ex) 
        {
            return new NotaDoConsumidorException(string.Format("Ocorreu um erro inesperado ao transmitir consulta de nota para Sefaz."), ex);
        }

        public static NotaDoConsumidorException ErroAoProcessarResposta<TE, T>(InfConsultaWs<T, TE> resposta, Exception ex)
        {
            // The reply's ToString is embedded in the message, and the object returned is the more
            // specific ErroAposComunicacaoSefazException.
            return new ErroAposComunicacaoSefazException(string.Format("Erro ao processar resposta da sefaz. {0}. ", resposta), ex);
        }
    }
}
