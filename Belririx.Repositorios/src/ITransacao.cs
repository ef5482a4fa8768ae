using System;

namespace Belririx.Repositorios
{
    /// <summary>
    /// Transação NHibernate
    /// </summary>
    public interface ITransacao : IDisposable
    {
        /// <summary>
        /// Verifica se a transação está ativa
        /// </summary>
        /// <returns>Transação Ativa</returns>
        bool EstaAtiva();

        /// <summary>
        /// Confirma a transação
        /// </summary>
        void Commit();

        /// <summary>
        /// Descarto as mudanças
        /// </summary>
        void Rollback();
    }
}
