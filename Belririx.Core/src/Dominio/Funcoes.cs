namespace Belririx.Core.Dominio
{
    /// <summary>
    /// Declara delegates importantes para a aplicação.
    /// </summary>
    public class Funcoes
    {
        /// <summary>
        /// Delegate para uma funçao sem parametros
        /// </summary>
        public delegate T Funcao<out T>();

        /// <summary>
        /// Delgate para uma função com um parâmetro.
        /// </summary>
        /// <typeparam name="T">Tipo de retorno da função.</typeparam>
        /// <typeparam name="T1">Tipo do parâmetro.</typeparam>
        /// <param name="parametro1">Parâmetro da função.</param>
        /// <returns>Retorna um valor do tipo T de acordo com a T1 com o parametro indicado.</returns>
        public delegate T Funcao<out T, in T1>(T1 parametro1);

        /// <summary>
        /// Delgate para uma função com dois parâmetros.
        /// </summary>
        /// <typeparam name="T">Tipo de retorno da função.</typeparam>
        /// <typeparam name="T1">Tipo do parâmetro 1.</typeparam>
        /// <typeparam name="T2">Tipo do parâmetro 2.</typeparam>
        /// <param name="parametro1">Parâmetro 1 da função.</param>
        /// <param name="parametro2">Parâmetro 2 da função.</param>
        /// <returns>Retorna um valor do tipo T de acordo com a execução da T1 e T2 com os parametros indicados.</returns>
        public delegate T Funcao<out T, in T1, in T2>(T1 parametro1, T2 parametro2);


        /// <summary>
        /// Representa um procedimento (função void) com 1 parâmetro
        /// </summary>
        /// <typeparam name="T1">Tipo geŕico com um parâmetro</typeparam>
        /// <param name="parametro1">Parâmetro </param>
        public delegate void Procedimento<in T1>(T1 parametro1);

        /// <summary>
        /// Representa um procedimento (função void) com 2 parâmetros
        /// </summary>
        public delegate void Procedimento<in T1, in T2>(T1 parametro1, T2 parametro2);
    }
}
