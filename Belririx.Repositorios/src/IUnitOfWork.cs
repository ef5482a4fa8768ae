using System;
using Belririx.Core.Dominio.Entidades;


namespace Belririx.Repositorios
{
    /// <summary>
    /// Unit of Work
    /// </summary>
    public interface IUnitOfWork
        : IDisposable
    {
        /// <summary>
        /// Fecha a sessão atual
        /// </summary>
        void Finalizar();

        /// <summary>
        /// Executa sem retorno    com TX
        /// </summary>
        /// <param name="action">valor boleano</param>
        void ExecutarEmTransacao(Action action);

        /// <summary>
        /// Executa   com retorno  com TX
        /// </summary>
        /// <param name="func">Retorno da func</param>
        /// <typeparam name="R">Valores R</typeparam>
        /// <returns>retorna </returns>
        R ExecutarEmTransacao<R>(Func<R> func);

        /// <summary>
        /// Evit uma entidade.
        /// </summary>
        /// <typeparam name="T">Tipo da Entidade</typeparam>
        /// <param name="entidade">Entidade a ser eliminada</param>
        void Evict<T>(T entidade) where T : Entidade;

    }
}
