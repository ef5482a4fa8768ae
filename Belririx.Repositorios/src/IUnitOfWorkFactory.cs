namespace Belririx.Repositorios
{

    /// <summary>
    /// Unit of Work para Iniciar uma transação e Abrir uma Sessão.
    /// </summary>
    public interface IUnitOfWorkFactory
    {
        /// <summary>
        /// Cria uma nova instância de UnitOfWork e o inicia.
        /// </summary>
        /// <returns>Retorna uma instância de UnitOfWork.</returns>
        IUnitOfWork Criar();

        /// <summary>
        /// Cria uma nova instância de UnitOfWork e o inicia.
        /// </summary>
        /// <param name="dataBaseFatoryKey">chave do database que será utilizada</param>
        /// <returns>Retorna uma instância de UnitOfWork.</returns>
        IUnitOfWork Criar(string dataBaseFatoryKey);

        /// <summary>
        /// Stateless variant of Criar, returning an IStatelessUnitOfWork, which has transactions
        /// but no Evict.
        /// </summary>
        IStatelessUnitOfWork CriarStateless();

        /// <summary>
        /// Same as CriarStateless(), but uses the database chosen by dataBaseFatoryKey, as in
        /// Criar(string).
        /// </summary>
        IStatelessUnitOfWork CriarStateless(string dataBaseFatoryKey);
    }
}
