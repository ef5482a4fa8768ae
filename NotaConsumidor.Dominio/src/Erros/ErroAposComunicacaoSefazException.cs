using System;

namespace NotaConsumidor.Dominio.Erros
{
    /// <summary>
    /// A failure after the message reached SEFAZ (or may have): the note's number stays in use,
    /// since SEFAZ may hold it.
    /// </summary>
    public class ErroAposComunicacaoSefazException : NotaDoConsumidorException
    {
        public ErroAposComunicacaoSefazException(string mensagem, Exception excecao)
            : base(mensagem, excecao)
        {
        }
    }
}
