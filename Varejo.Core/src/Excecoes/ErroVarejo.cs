/*
 * Carries application errors as a code, a message and an optional correction. ErroVarejo holds the
 * data, ErroSistemaVarejo passes it to a base system-error type, and ErroVarejoException raises it
 * as an exception while keeping the original IErroVarejo for callers to inspect.
 */
using System;
using Belririx.Core.Erro;
using Belririx.Core.Exceptions.Varejo;

namespace Varejo.Core.Excecoes
{
    internal class ErroVarejo : IErroVarejo
    {
        public int Codigo { get; set; }

        public string Mensagem { get; set; }

        public string Correcao { get; set; }

        public ErroVarejo(int codigo, string mensagem, string correcao = null)
        {
            Codigo = codigo;
            Mensagem = mensagem;
            Correcao = correcao;
        }
    }

    public sealed class ErroSistemaVarejo : ErroSistemaBelririx
    {
        /// <summary>
        /// The one- and two-argument forms pass only the code and message, so a Correcao set on
        /// erroVarejo is not carried. The overloads that take correcao use that parameter instead.
        /// </summary>
        public ErroSistemaVarejo(IErroVarejo erroVarejo)
            : base(erroVarejo.Codigo, erroVarejo.Mensagem)
        {
        }

        public ErroSistemaVarejo(IErroVarejo erroVarejo, Exception excecao)
            : base(erroVarejo.Codigo, erroVarejo.Mensagem, excecao)
        {
        }

        public ErroSistemaVarejo(IErroVarejo erroVarejo, string correcao)
            : base(erroVarejo.Codigo, erroVarejo.Mensagem, correcao)
        {
        }

        public ErroSistemaVarejo(IErroVarejo erroVarejo, string correcao, Exception excecao)
            : base(erroVarejo.Codigo, erroVarejo.Mensagem, correcao, excecao)
        {
        }
    }

    public class ErroVarejoException : VarejoBaseException
    {
        public IErroVarejo ErroVarejo { get; protected set; }

        /// <summary>
        /// Unlike ErroSistemaVarejo, the base error built here through ErrosVarejo.ErroVarejo also
        /// includes erroVarejo.Correcao and the inner exception.
        /// </summary>
        public ErroVarejoException(IErroVarejo erroVarejo, Exception innerException = null)
            : base(ErrosVarejo.ErroVarejo(erroVarejo, innerException))
        {
            ErroVarejo = erroVarejo;
        }
    }
}
