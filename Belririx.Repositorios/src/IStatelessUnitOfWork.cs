using System;

namespace Belririx.Repositorios
{
    /// <summary>
    /// Unit of Work Stateless.
    /// </summary>
    public interface IStatelessUnitOfWork : IDisposable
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
    }
}
