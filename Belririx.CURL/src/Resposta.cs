/*
 * Result of one curl exchange; only this assembly can create or fill it.
 */
namespace Belririx.CURL
{
    public class Resposta
    {
        internal Resposta(){}
        public int CodigoResposta { get; internal set; }
        public byte[] Conteudo { get; internal set; }
        public byte[] Headers { get; internal set; }
    }
}
