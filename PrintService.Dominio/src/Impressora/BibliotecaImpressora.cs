/*
 * Defines how a native printer library is loaded and how its exported functions are called on
 * either platform. Callers must call CarregarPonteiro first, which stores the library handle in
 * Ponteiro. ChamarMetodo then looks up a function by name in that handle and returns a delegate of
 * type T, which the caller casts and invokes. ConverterPonteiroParaInt turns a pointer returned by
 * such a call into an int.
 */
using System;

namespace PrintService.Dominio.Impressora
{
    /// <summary>
    /// Esta classe define uma interface abstrata para manipular dll's da impressora independente
    /// de qual plataforna estamos usando.
    /// </summary>
    public abstract class BibliotecaImpressora
    {
        /// <summary>
        /// Endereço para o arquivo da dll.
        /// </summary>
        public string Caminho { get; private set; }

        /// <summary>
        /// Ponteiro para carregar as informações
        /// <see cref="CarregarPonteiro"/>
        /// </summary>
        protected IntPtr Ponteiro { get; set; }

        /// <summary>
        /// Classe base que deve ser extendida pelas plataformas suportadas.
        /// </summary>
        /// <param name="caminho">Caminho da dll carregar.</param>
        protected BibliotecaImpressora(string caminho)
        {
            // The path is only stored here. Whether the file exists is checked later, when each
            // subclass runs CarregarPonteiro.
            Caminho = caminho;
        }

        /// <summary>
        /// Ler o ponteiro da dll carregado, para poder ter acesso as funcionalidades da dll.
        /// </summary>
        /// <returns></returns>
        public abstract bool CarregarPonteiro();

        /// <summary>
        /// Chamar um método que está na dll, passar obrigatóriamente como paraâmetro o delegate para a chamada do metodo.
        /// </summary>
        /// <typeparam name="T">Delegate que representa a estrutura do metodo dentro da dll.</typeparam>
        /// <param name="nomeMetodo">nome do metodo que tem dentro da dll.</param>
        /// <returns>Retorna um delegate para o metodo da dll.</returns>
        public abstract Delegate ChamarMetodo<T>(string nomeMetodo);

        /// <summary>
        /// Método que converte o ponteiro para inteiro.
        /// </summary>
        /// <param name="ponteiro">Ponteiro que será convertido.</param>
        /// <returns>Retorna um valor inteiro que representa o retorno do ponteiro.</returns>
        /// <remarks>Obrigatório o preenchimento desse metodo pelas plataformas suportadas.</remarks>
        public abstract int ConverterPonteiroParaInt(IntPtr ponteiro);
    }
}
