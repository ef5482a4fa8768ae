/*
 * Holds one numbered error: a code, a description, an optional correction and an optional
 * exception. ExcecaoString keeps the exception's text so it survives XML serialization, while
 * XmlSerializer skips Excecao itself. The constructors chain so that each one sets the code and
 * description first. ToString picks one of four layouts based on which optional parts are present.
 */
using System;
using System.Xml.Serialization;

namespace Belririx.Core.Erro
{
    [Serializable]
    public class ErroSistemaBelririx : IErroSistemaBelririx
    {
        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual string Correcao { get; set; }

        [XmlIgnore] 
        public Exception Excecao { get; private set; }

        public virtual string ExcecaoString { get; set; }

        /// <summary>
        /// Leaves every property unset; derived types can fill the public virtual properties
        /// afterwards.
        /// </summary>
        protected ErroSistemaBelririx()
        {
        }

        public ErroSistemaBelririx(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public ErroSistemaBelririx(int codigo, string descricao, Exception excecao) : this(codigo, descricao)
        {
            // Excecao has a private setter, so only this constructor and the four-argument one can
            // attach an exception.
            Excecao = excecao;
            ExcecaoString = ObterStringExcecao(excecao);
        }

        public ErroSistemaBelririx(int codigo, string descricao, string correcao) : this(codigo, descricao)
        {
            Correcao = correcao;
        }

        public ErroSistemaBelririx(int codigo, string descricao, string correcao, Exception excecao) : this(codigo, descricao, correcao)
        {
            Excecao = excecao;
            ExcecaoString = ObterStringExcecao(excecao);
        }

        /// <summary>
        /// A null exception gives a null ExcecaoString rather than a call on null.
        /// </summary>
        private static string ObterStringExcecao(Exception excecao)
        {
            return excecao != null
                ? excecao.ToString()
                : null;
        }

        public override string ToString()
        {
            // Correcao counts only when non-empty, and Excecao is checked rather than
            // ExcecaoString, so an instance with only ExcecaoString set, as after XML
            // deserialization, prints no exception part.
            if (!string.IsNullOrEmpty(Correcao) && Excecao != null)
                return string.Format("Código: {0}. Descrição: {1}. Correção: {2}. Exceção: {3}.", Codigo, Descricao, Correcao, Excecao);
            if (!string.IsNullOrEmpty(Correcao))
                return string.Format("Código: {0}. Descrição: {1}. Correção: {2}.", Codigo, Descricao, Correcao);
            if (Excecao != null)
                return string.Format("Código: {0}. Descrição: {1}. Exceção: {2}.", Codigo, Descricao, Excecao);
            // StoredProcedureVazia ends here: "Código: 30022. Descrição: A stored procedure
            // informada está vazia."
            return string.Format("Código: {0}. Descrição: {1}.", Codigo, Descricao);

        }
    }
}
