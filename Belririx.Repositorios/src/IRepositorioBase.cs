using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Belririx.Core.Dominio.Entidades;

namespace Belririx.Repositorios
{
    /// <summary>
    ///  Interface generica base para repositorios com operacoes CRUD
    /// </summary>
    public interface IRepositorioBase<TId> where TId : struct
    {
        /// <summary>
        /// Exclui uma entidade do tipo T vinda do repositorio
        /// </summary>
        /// <param name="entity">a entidade a ser excluida</param>
        /// <typeparam name="T">o tipo da entidade a ser excluida</typeparam>
        void Remover<T>(T entity) where T : class, IEntidade<TId>;

        /// <summary>
        /// Remove uma entidade do tipo T que tenha o determinado ID
        /// </summary>
        /// <param name="id">o id da entidade</param>
        void Remover<T>(TId id) where T : class, IEntidade<TId>;

        /// <summary>
        /// Remove uma entidade do tipo T que satisfação a condição
        /// </summary>
        /// <param name="condicao">o filtro aplicado para selecionar as entidades a serem excluídas</param>
        void Remover<T>(Expression<Func<T, bool>> condicao) where T : class, IEntidade<TId>;

        /// <summary>
        /// Obtém uma lista com todas as entidades do tipo T que
        /// correspondem ao filtro aplicado na consulta
        /// </summary>
        /// <param name="filtrosAdicionais">uma lista de filtros a aplicar na busca</param>
        /// <param name="quantidade">a quantidade de resultados;
        /// o valor informado será respeitado mas não substituirá 
        /// filtros de quantidade de resultados já adicionados ao QueryOver
        /// </param>
        /// <returns>uma lista de entidades</returns>
        IList<T> BuscarTodos<T>(IList<Expression<Func<T, bool>>> filtrosAdicionais, int quantidade) where T : class, IEntidade<TId>;

        /// <summary>
        /// Retorna todos os os registros de um evento, com filtro adicional.
        /// </summary>
        /// <param name="filtrosAdicionais">Filtros a serem adicionados antes da consulta</param>
        /// <returns>Lista de entidades</returns>
        IList<T> BuscarTodos<T>(IList<Expression<Func<T, bool>>> filtrosAdicionais) where T : class, IEntidade<TId>;

        /// <summary>
        ///     Busca lista de objetos com base nos filtros fornecidos.
        /// </summary>
        /// <param name="filtrosAdicionais">Filtros a serem adicionados antes da consulta</param>
        /// <param name="quantidade">Quantidade de registros a serem retornados.</param>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <returns>Lista com os objetos.</returns>
        IList<T> BuscarTodos<T>(Expression<Func<T, bool>> filtrosAdicionais, int quantidade) where T : class, IEntidade<TId>;

        /// <summary>
        /// Retorna todos os os registros de um evento, com filtro adicional.
        /// </summary>
        /// <param name="filtrosAdicionais">Filtros a serem adicionados antes da consulta</param>
        /// <returns>Lista de entidades</returns>
        IList<T> BuscarTodos<T>(Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<TId>;

        /// <summary>
        ///     Busca uma página de objetos com base no tamanho e receiba a página informada.
        /// </summary>
        /// <param name="pagina">Página a ser exibida.</param>
        /// <param name="tamanhoPagina">Tamanho da página.</param>
        /// <param name="filtrosAdicionais">Filtros a serem adicionados antes da consulta</param>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <returns>Retorna uma lista com os registros da página informada.</returns>
        IList<T> BuscarTodosPaginados<T>(int pagina, int tamanhoPagina, Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<TId>;

        /// <summary>
        ///     Busca uma página de objetos com base no tamanho e receiba a página informada.
        /// </summary>
        /// <param name="pagina">Página a ser exibida.</param>
        /// <param name="tamanhoPagina">Tamanho da página.</param>
        /// <param name="filtrosAdicionais">Filtros a serem adicionados antes da consulta</param>
        /// <param name="ordenacoes">Indica quais os campos que deseja ser ordenado na consulta.</param>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <returns>Retorna uma lista com os registros da página informada</returns>
        IList<T> BuscarTodosPaginados<T>(int pagina, int tamanhoPagina, 
            IList<Expression<Func<T, bool>>> filtrosAdicionais,
            IDictionary<Expression<Func<T, object>>, bool> ordenacoes) where T : class, IEntidade<TId>;

        /// <summary>
        /// Busca uma entidade com os filtros adicionais passados.
        /// </summary>
        /// <typeparam name="T">Tipo da entidade a ser buscada</typeparam>
        /// <param name="filtrosAdicionais">Filtros adicionais para a busca</param>
        /// <returns>Retorna um entidade do type informado.</returns>
        T BuscarUm<T>(Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<TId>;

        /// <summary>
        /// Obtém uma entidade do tipo T cujo id corresponda ao valor informado
        /// </summary>
        /// <param name="id">o id da entidade</param>
        /// <returns>a entidade procurada</returns>
        T Obter<T>(TId id) where T : class, IEntidade<TId>;

        /// <summary>
        /// Obtém todas as entidades do tipo T cujo 
        /// </summary>
        /// <typeparam name="T">o tipo de entidade procurada</typeparam>
        /// <returns>a lista de entidades encontradas</returns>
        IList<T> ObterTodosPorId<T>(List<TId> ids);

        /// <summary>
        /// Obtém todas as entidades do tipo informado, sem paginação!
        /// </summary>
        IList<T> ObterTodos<T>() where T : class, IEntidade<TId>;

        /// <summary>
        /// Salva uma nova entidade do tipo T ou atualiza uma entidade 
        /// existente no banco quando já tiver sido previamente criada
        /// O objeto deve implementar IEntidade e a interface não pode ser abstract pois uma nova instacia dela tem que ser criada.
        /// </summary>
        /// <param name="entity">a entidade a ser salva ou atualizada</param>
        /// <typeparam name="T">o tipo da entidade em questao</typeparam>
        /// <returns>a entidade atualizada</returns>
        T SalvarOuAtualizar<T>(T entity) where T : class, IEntidade<TId>;
 
        /// <summary>
        /// Conta a quantidade de registros existentes de um determinado tipo
        /// </summary>
        /// <typeparam name="T">o tipo de entidade a contar</typeparam>
        /// <returns>o número de entidades presentes no banco em questão</returns>
        long Contar<T>() where T : class, IEntidade<TId>;

        /// <summary>
        /// Retorna todos os os registros de um evento, com paginação.
        /// </summary>
        /// <typeparam name="T">O tipo</typeparam>
        /// <param name="pagina">O numero da página</param>
        /// <param name="tamanhoPagina">A quantidade máxima de registros por página</param>
        /// <returns>Lista de entidades</returns>
        IList<T> ObterTodosPaginados<T>(int pagina, int tamanhoPagina) where T : class, IEntidade<TId>;

        /// <summary>
        /// Conta os registros satisfazendo as restições do filtros adicionais
        /// </summary>
        /// <typeparam name="T">o tipo das entidades a contar</typeparam>
        /// <param name="filtrosAdicionais">expressão lambda a ser aplicada para limitar a consulta</param>
        /// <returns>o número de registros satisfazendo as condições impostas pelos filtros adicionais</returns>
        long Contar<T>(Expression<Func<T, bool>> filtrosAdicionais) where T : class, IEntidade<TId>;

        /// <summary>
        /// Obtém a entidade do tipo T maior segundo uma determinada propriedade.
        /// </summary>
        /// <typeparam name="T">o tipo da entidade procurada</typeparam>
        /// <param name="filtros">expressão lambda que define o critério de busca</param>
        /// <returns>a entidade encontrada</returns>
        T BuscarMaisRecente<T>(Expression<Func<T, bool>> filtros) where T : class, IEntidade<TId>;

        /// <summary>
        /// Retorna o registro mais recente ordenado por algum critério.
        /// </summary>
        /// <typeparam name="T">Tipo da Entidade a ser buscada.</typeparam>
        /// <param name="filtros">Filtro a ser aplicado.</param>
        /// <param name="ordenacao">Lambda para ordenação do resultado</param>
        /// <returns>Retorna o registro encontrado </returns>
        T BuscarMaisRecente<T>(Expression<Func<T, bool>> filtros, Expression<Func<T, object>> ordenacao) where T : class, IEntidade<TId>;

        /// <summary>
        /// Retorna todos os os registros de um evento, com paginação.
        /// </summary>
        /// <typeparam name="T">Tipo do registro a ser consultado.</typeparam>
        /// <param name="pagina">Página a ser exibida.</param>
        /// <param name="tamanhoPagina">Tamanho da página.</param>
        /// <param name="ordenacaoBanco">Ordenação da consulta para cada página retornada.</param>
        /// <param name="ascendente">Indica se a ordem da busca é ascendente ou descendente</param>
        /// <returns>Lista de entidades</returns>
        IList<T> ObterTodosPaginados<T>(int pagina, int tamanhoPagina, 
            Expression<Func<T, object>> ordenacaoBanco, bool ascendente) 
            where T : class, IEntidade<TId>;

        /// <summary>
        ///     Busca uma página de objetos com base no tamanho e receiba a página informada.
        /// </summary>
        /// <param name="pagina">Página a ser exibida.</param>
        /// <param name="tamanhoPagina">Tamanho da página.</param>
        /// <param name="filtrosAdicionais">Filtros a serem adicionados antes da consulta</param>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <returns>Retorna uma lista com os registros da página informada.</returns>
        IList<T> BuscarTodosPaginados<T>(int pagina, int tamanhoPagina, IList<Expression<Func<T, bool>>> filtrosAdicionais) where T : class, IEntidade<TId>;

        /// <summary>
        /// Conta os registros satisfazendo as restições do filtros adicionais
        /// </summary>
        /// <typeparam name="T">o tipo das entidades a contar</typeparam>
        /// <param name="filtrosAdicionais">expressão lambda a ser aplicada para limitar a consulta</param>
        /// <returns>o número de registros satisfazendo as condições impostas pelos filtros adicionais</returns>
        long Contar<T>(IList<Expression<Func<T, bool>>> filtrosAdicionais) where T : class, IEntidade<TId>;
    }
}
