/*
 * Mirrors a native result record so the agent library can fill it in place through a by-reference
 * call. The record holds an operation status, a data part and an error part.
 */
using System.Runtime.InteropServices;

namespace FennoVo.WrapperDotNet.Retornos
{
    /// <summary>
    /// C# structs use sequential layout by default, so the order and sizes of these fields must
    /// match the native record exactly.
    /// </summary>
    public struct EmissorRetorno
    {
        public int situacao_operacao;
        public EmissorRetornoDados dados;
        public EmissorRetornoErro erro;
    }

    public struct EmissorRetornoDados
    {
        public int status;
        /// <summary>
        /// Each ByValTStr field is a fixed-size buffer held inside the struct, and one slot goes to
        /// the terminator, so a SizeConst of 16 holds at most 15 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string protocolo_sefaz;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string url_consulta;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 29)]
        public string dig_val;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 45)]
        public string chave;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string det;
    }

    public struct EmissorRetornoErro
    {
        [MarshalAs(UnmanagedType.I4)]
        public int codigo;
        [MarshalAs(UnmanagedType.I4)]
        public int pode_reutilizar_numero;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string det;
    }
}
