namespace Belririx.Repositorios
{
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System;

    using Belririx.Core.Dominio.Entidades;

    /// <summary>
    ///  Interface generica base para repositorios com operacoes CRUD
    /// </summary>   
    public interface IRepositorio : IRepositorioBase<long>
    {
        /// <summary>
        /// Busca registros em lote, necessário para fazer a release de sistema que usa NH que cria a entidade em memória
        /// em vez de em banco, assim fica impossível usar o "ultimo id" pois ele não existe em banco ainda.
        /// </summary>
        IList<T> BuscarEmLote<T>(Expression<Func<T, bool>> restricoes, int qntResultados, long ultimoId) where T : class, IEntidade<long>;
    }
}
