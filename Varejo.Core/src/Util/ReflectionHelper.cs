namespace Varejo.Core.Util
{
    using System;
    using System.Linq.Expressions;

    /// <summary>
    /// Minhas extensões de reflection, como sempre só coloco aqui o que eu uso rs
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// Dada uma expressão que referencia uma propriedade de uma classe (ex p => p.Nome) retorna o
        /// nome da propriedade (ex "Nome")
        /// </summary>
        /// <typeparam name="TClasse">O tipo da classe</typeparam>
        /// <typeparam name="TRetorno">O tipo da propriedade</typeparam>
        /// <param name="expression">A expressão da funcao lambda de seleção de propriedade (ex p => p.Nome)</param>
        /// <returns>O nome da propriedade ex "Nome"</returns>
        public static string NomePropriedade<TClasse, TRetorno>(Expression<Func<TClasse, TRetorno>> expression)
        {
            // The body must be a plain member access. A conversion such as boxing a value-type
            // property to object makes this null, and the next line then throws
            // NullReferenceException.
            var memberExpression = expression.Body as MemberExpression;
            // For a chain like p => p.Endereco.Rua, this returns only the last member, "Rua".
            // Fields are accepted as well as properties.
            return memberExpression.Member.Name;
        }
    }
}
