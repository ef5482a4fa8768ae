/*
 * Builds offline-emission errors as NotaDoConsumidorException whose message embeds ex.ToString(),
 * so the cause's type, message and stack trace appear in the text.
 */
using System;
using NotaConsumidor.Dominio.Erros;

namespace NotaConsumidor.EmissaoNota.Workflows
{
    class ErroDeEmissao
    {
        public static NotaDoConsumidorException ErroInesperadoAoEmitirNotaOffLine(Exception ex)
        {
            return new NotaDoConsumidorException(string.Format("Ocorreu um erro inesperado ao emitir a nota Offline. {0}", ex));
        }

        public static NotaDoConsumidorException ErroAoMontarRespostaDaEmissaoOffline(Exception ex)
        {
            return new NotaDoConsumidorException(string.Format("Ocorreu um erro ao tentar montar a resposta da emissão Offline. {0}", ex));
        }
    }
}
