namespace Varejo.Core.IoC
{
    using System;

    /// <summary>
    /// Um container de injeção de dependências para resolution de interfaces
    /// </summary>
    public interface IContainerIoC
    {
        /// <summary>
        /// Registra uma classe
        /// </summary>
        /// <typeparam name="TImplementacao">O tipo</typeparam>
        /// <param name="singleton">Se é um singleton</param>
        void Registrar<TImplementacao>(bool singleton = true)
            where TImplementacao : class;

        /// <summary>
        /// Registra uma dependência
        /// </summary>
        /// <typeparam name="TRegistro">Tipo de registro - tipicamente será a interface/classe abstrata a ser resolvido</typeparam>
        /// <typeparam name="TImplementacao">Tipo de implementação, tipicamente será a classe</typeparam>
        /// <param name="singleton">Se é um singleton</param>
        void Registrar<TRegistro, TImplementacao>(bool singleton = true)
            where TRegistro : class
            where TImplementacao : class, TRegistro;

        /// <summary>
        /// Registrar uma instancia concreta
        /// </summary>
        /// <typeparam name="TRegistro">Tipo do registro</typeparam>
        /// <param name="instancia">Uma instância this</param>
        void Registrar<TRegistro>(TRegistro instancia)
            where TRegistro : class;

        /// <summary>
        /// Registrando por uma factory
        /// </summary>
        /// <typeparam name="TRegistro">O tipo a ser registrado</typeparam>
        /// <param name="factory">A factory</param>
        void Registrar<TRegistro>(Func<IContainerIoC, TRegistro> factory)
            where TRegistro : class;

        /// <summary>
        /// Resolver uma dependência pelo tipo de registro
        /// </summary>
        /// <typeparam name="TRegistro">O tipo do registro</typeparam>
        /// <returns>A resolução da dependência</returns>
        TRegistro Resolver<TRegistro>() where TRegistro : class;
    }
}
