/*
 * Passes NFC-e text to the native agent library for emission. It uses the agent handle taken from
 * the shared IntegracaoAgente instance when the object is built. The native call fills the
 * caller's EmissorRetorno and returns an int code.
 */
using System;
using System.Runtime.InteropServices;

namespace FennoVo.WrapperDotNet.Txt
{
    using Retornos;
    public class EmissorNFCe
    {
        private readonly IntPtr ponteiro;

        #region Declaração de Métodos da DLL

        [DllImport("fennovo_agente.dll",
         CharSet = CharSet.Ansi,
         EntryPoint = "nfce_emitir")]
        private static extern int _nfce_emitir(
            [In] IntPtr emissorPointer,
            [MarshalAs(UnmanagedType.LPStr)] [In]
            string nfce,
            [MarshalAs(UnmanagedType.I4)]
            uint len,
            ref EmissorRetorno emissorRetorno);

        [DllImport("fennovo_agente.dll")]
        private static extern int nfce_liberar_retorno(
            IntPtr retornoPointer);

        [DllImport("fennovo_agente.dll")]
        private static extern IntPtr nfce_alocar_retorno();

        #endregion

        public EmissorNFCe()
        {
            // The handle is copied once, so this object does not see later changes to the shared
            // instance's Ponteiro.
            this.ponteiro = IntegracaoAgente.Instance.Ponteiro;
        }

        public int nfce_emitir(string nfce, ref EmissorRetorno emissorRetorno)
        {
            // Length counts UTF-16 characters, while the text is marshalled as ANSI, so the two
            // match only when each character maps to one byte. A null nfce throws here before the
            // native call.
            return _nfce_emitir(this.ponteiro, nfce, Convert.ToUInt32(nfce.Length), ref emissorRetorno);
        }
    }
}
