/*
 * Keeps one process-wide handle to the native emitter: the first read of Ponteiro starts it, and
 * Dispose shuts it down and arms a new lazy start for the next read.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace FennoVo.WrapperDotNet
{
    internal class IntegracaoAgente : IDisposable
    {
        #region _nfce_inicializa_emissor
        [DllImport("fennovo_agente.dll", EntryPoint = "sInicializarEmissor")]
        private static extern IntPtr _nfce_inicializa_emissor(string porta, string reservado1, string reservado2, string reservado3);
        #endregion

        #region _nfce_finaliza_emissor
        [DllImport("fennovo_agente.dll", EntryPoint = "sFinalizarEmissor")]
        private static extern int _nfce_finaliza_emissor(IntPtr emissorPointer);
        #endregion

        #region ObterPorta
        public static string ObterPorta()
        {
            return "9293";
        }
        #endregion

        #region Ponteiro
        /// <summary>
        /// Static, so every instance shares this handle.
        /// </summary>
        private static Lazy<IntPtr> ponteiro = NovoPonteiro();

        /// <summary>
        /// A handle not started yet; Dispose puts a new one in place of the one it shuts down.
        /// </summary>
        private static Lazy<IntPtr> NovoPonteiro()
        {
            return new Lazy<IntPtr>(() =>
            {
                // Default Lazy mode runs this once even under concurrent reads of Value.
                return _nfce_inicializa_emissor(ObterPorta(), string.Empty, string.Empty, string.Empty);
            });
        }

        public IntPtr Ponteiro
        {
            get
            {
                return ponteiro.Value;
            }
        }
        #endregion

        #region Instance
        /// <summary>
        /// Created with the parameterless constructor on first read.
        /// </summary>
        private static readonly Lazy<IntegracaoAgente> instance = new Lazy<IntegracaoAgente>();

        public static IntegracaoAgente Instance
        {
            get
            {
                return instance.Value;
            }
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            Lazy<IntPtr> atual = ponteiro;
            // Reading Value starts the emitter if it never ran, so there is always a handle to
            // finalize.
            IntPtr handle = atual.Value;
            // Only the caller whose swap succeeds finalizes; a concurrent Dispose holding the same
            // Lazy loses and leaves the handle alone.
            if (Interlocked.CompareExchange(ref ponteiro, NovoPonteiro(), atual) == atual)
            {
                _nfce_finaliza_emissor(handle);
            }
        }
        #endregion
    }
}
