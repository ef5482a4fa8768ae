/*
 * Loads a Linux shared library through the libdl loader and turns its exported symbols into .NET
 * delegates. CarregarPonteiro checks that the file exists, opens it with dlopen and keeps the
 * handle in Ponteiro. ChamarMetodo looks names up in that handle with dlsym, and uses dlerror to
 * detect a failed lookup. A missing file or a missing symbol throws BelririxException, while a
 * failed dlopen only returns false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Belririx.Core.Erro;
using Belririx.Core.Exceptions;
using log4net;
using PrintService.Dominio.Impressora;

namespace PrintService.Dominio.Impressora
{
    /// <summary>
    /// Serviço criado para carregar a dll de impressão no Linux.
    /// </summary>
    public class BibliotecaLinuxImpressora : BibliotecaImpressora
    {
        /// <summary>
        /// RTLD_NOW resolves every symbol while the library is opened, so a missing dependency
        /// makes dlopen fail at once instead of at the first call.
        /// </summary>
        private const int RTLD_NOW = 2;
        /// <summary>
        /// RTLD_GLOBAL makes this library's symbols available to libraries loaded after it.
        /// </summary>
        private const int RTLD_GLOBAL = 8;

        protected readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Construtor da instancia de impressora para Linux. Deve ser construtdo para cada Impressora
        /// que será alvo de comandos pelo serviço.
        /// </summary>
        /// <param name="caminho">Caminho da dll (.so) do Linux que será carregado.</param>
        public BibliotecaLinuxImpressora(string caminho) : base(caminho)
        {
        }

        /// <summary>
        /// Acessa uma função da dll retorno um delegate para a função que será chamada.
        /// </summary>
        /// <typeparam name="T">delegate que representa a definição da função que deseja chamar.</typeparam>
        /// <param name="nomeMetodo">Nome da função a ser chamada</param>
        /// <returns>Retonar um Delegate do metodo, para fazer a chamada a ele.</returns>
        public override Delegate ChamarMetodo<T>(string nomeMetodo)
        {
            // This first call clears any earlier loader error, so the check after dlsym reports
            // only this lookup.
            dlerror();
            var ponteiroMetodo = dlsym(Ponteiro, nomeMetodo);
            // Both checks are made: dlerror reports a failed lookup, and a zero pointer could not
            // be turned into a delegate.
            if (dlerror() != IntPtr.Zero || ponteiroMetodo == IntPtr.Zero)
            {
                throw new BelririxException(ErroBelririxCommonsFactory.IntegracaoImpressoraErroAoChamarMetodo(nomeMetodo));
            }
            // T must be a delegate type whose signature matches the native function. The result is
            // typed as Delegate, so the caller casts it to T before calling it.
            return Marshal.GetDelegateForFunctionPointer(ponteiroMetodo, typeof (T));
        }

        /// <summary>
        /// Carrega um ponteiro da dll para possibilitar o uso das funções dela.
        /// Obrigatóriamente esse metodo deve ser chamado antes de chamar qualquer função dentro da dll.
        /// </summary>
        /// <returns>Retorna se carregou corretamente.</returns>
        public override bool CarregarPonteiro()
        {            
            logger.Debug("Carregando dll " + Caminho);
            if (!File.Exists(Caminho))
            {
                throw new BelririxException(ErroBelririxCommonsFactory.IntegracaoImpressoraDllNaoExiste(Caminho));
            }
            // The two flags share no bits, so adding them equals OR-ing them: 2 + 8 gives 10.
            Ponteiro = dlopen(Caminho, RTLD_GLOBAL + RTLD_NOW);
            // A failed dlopen returns false instead of throwing, so callers must check the result
            // before calling ChamarMetodo.
            return (Ponteiro != IntPtr.Zero);
        }

        /// <see cref="BibliotecaImpressora.ConverterPonteiroParaInt"/>
        /// <remarks>Converte o ponteiro atraves da forma que o Mono trabalha com ponteiros.</remarks>
        public override int ConverterPonteiroParaInt(IntPtr ponteiro)
        {
            return ponteiro.ToInt32();
        }

        #region Utilitarios
        [DllImport("libdl.so")]
        private static extern IntPtr dlopen(string fileName, int flags);

        [DllImport("libdl.so")]
        private static extern IntPtr dlsym(IntPtr handle, string symbol);

        //Usado para verificar erros na chamada de metodos.
        [DllImport("libdl.so")]
        private static extern IntPtr dlerror();
        #endregion
    }
}
