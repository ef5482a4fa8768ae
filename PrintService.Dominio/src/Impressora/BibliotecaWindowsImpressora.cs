/*
 * Loads a Windows DLL through kernel32 and turns its exported functions into .NET delegates.
 * CarregarPonteiro checks that the file exists and adds its folder to the DLL search path, so DLLs
 * it depends on can be found beside it. It then keeps the module handle from LoadLibrary in
 * Ponteiro. ChamarMetodo looks functions up by name in that handle with GetProcAddress and throws
 * BelririxException when a name is not found.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Belririx.Core.Erro;
using Belririx.Core.Exceptions;
using log4net;

namespace PrintService.Dominio.Impressora
{
    /// <summary>
    /// Serviço criado para carregar a dll de impressão no Windows.
    /// </summary>
    public class BibliotecaWindowsImpressora : BibliotecaImpressora
    {
        protected readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Construtor da instancia de impressora para Windows. Deve ser construtdo para cada Impressora
        /// que será alvo de comandos pelo serviço.
        /// </summary>
        /// <param name="caminho">Caminho da dll do Windows que será carregado.</param>
        public BibliotecaWindowsImpressora(string caminho) : base(caminho)
        {
        }

        /// <see cref="BibliotecaImpressora.CarregarPonteiro"/>
        public override bool CarregarPonteiro()
        {
            if (!File.Exists(Caminho))
            {
                throw new BelririxException(ErroBelririxCommonsFactory.IntegracaoImpressoraDllNaoExiste(Caminho));
            }
            // For a path such as C:\Impressora\driver.dll, the folder added to the search path is
            // C:\Impressora.
            var pathDll = Path.GetDirectoryName(Caminho);
            logger.Debug("Adicionando o caminho '" + pathDll + "' como diretório de busca de dll's");
            // This must happen before LoadLibrary, because the DLLs the printer library depends on
            // are found during that load.
            SetDllDirectory(pathDll);
            Ponteiro = LoadLibrary(Caminho);
            // A failed load returns false instead of throwing, so callers must check the result
            // before calling ChamarMetodo.
            return (Ponteiro != IntPtr.Zero);
        }

        /// <see cref="BibliotecaImpressora.ChamarMetodo{T}"/>
        public override Delegate ChamarMetodo<T>(string nomeMetodo)
        {
            var ptrFuncao = GetProcAddress(Ponteiro, nomeMetodo);
            // Zero means the loaded module exports no function with that name.
            if (ptrFuncao == IntPtr.Zero)
            {
                throw new BelririxException(ErroBelririxCommonsFactory.IntegracaoImpressoraErroAoChamarMetodo(nomeMetodo));
            }
            return Marshal.GetDelegateForFunctionPointer(ptrFuncao, typeof (T));
        }

        /// <see cref="BibliotecaImpressora.ConverterPonteiroParaInt"/>
        /// <remarks>Converte o ponteiro de acordo com a forma que o Windows trabalha com ponteiros. </remarks>
        public override int ConverterPonteiroParaInt(IntPtr ponteiro)
        {
            return ponteiro.ToInt32();
        }

        #region Utilitarios
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(String dllname);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procname);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool SetDllDirectory(string lpPathName);
        #endregion
    }
}
