/*
 * Describes one step of a job for a printer driven through its manufacturer's library: the action
 * plus the text, style, QR size or image that action needs. Instances come from the static factory
 * methods, each of which picks one private constructor so that an action sets only its own fields.
 * The public parameterless constructor serves serializers and leaves Acao at EscreverTexto, the
 * enum's zero value.
 */
using System;
using System.Drawing;
using PrintService.Dominio.Entidades.GDI;

namespace PrintService.Dominio.Entidades.DLL
{
    [Serializable]
    public class InformacaoImpressaoDLL
    {
        public InformacaoImpressaoDLL()
        {
            
        }

        InformacaoImpressaoDLL(string conteudo, Acao acao, EstiloFlags? estiloFlags = null)
        {
            Conteudo = conteudo;
            Acao = acao;
            EstiloFlags = estiloFlags;
        }

        InformacaoImpressaoDLL(string conteudo, Acao acao, TamanhoQrCode tamanhoQrCode)
        {
            Conteudo = conteudo;
            Acao = acao;
            TamanhoQrCode = tamanhoQrCode;
        }

        /// <summary>
        /// Chains to the action-only constructor so Conteudo is an empty string, not null, for
        /// image steps.
        /// </summary>
        InformacaoImpressaoDLL(Bitmap bitmap, Acao acao) : this(acao)
        {
            Bitmap = bitmap;
        }

        InformacaoImpressaoDLL(Acao acao)
        {
            Conteudo = String.Empty;
            Acao = acao;
        }
        
        public string Conteudo { get; set; }

        public Bitmap Bitmap { get; set; }

        public Acao Acao { get; set; }

        public EstiloFlags? EstiloFlags { get; set; }

        /// <summary>
        /// Stays at Impressao_Tres_E_Meio, the zero value, for steps not built by ImprimirQrcode.
        /// </summary>
        public TamanhoQrCode TamanhoQrCode { get; set; }

        public override string ToString()
        {
            // Bitmap and TamanhoQrCode are not included. A null style formats as an empty field.
            return String.Format("Conteudo {0} - Operacao {1} - Estilo texto - {2}", Conteudo, Acao, EstiloFlags);
        }

        public static InformacaoImpressaoDLL CortarPapel()
        {
            return new InformacaoImpressaoDLL(Acao.CortarPapel);
        }

        public static InformacaoImpressaoDLL EscreverTexto(String texto, EstiloFlags? estiloFlags)
        {
            return new InformacaoImpressaoDLL(texto, Acao.EscreverTexto, estiloFlags);
        }

        public static InformacaoImpressaoDLL AvancarLinha()
        {
            return new InformacaoImpressaoDLL(Acao.AvancarLinha);
        }

        public static InformacaoImpressaoDLL Centralizar()
        {
            return new InformacaoImpressaoDLL(Acao.Centralizar);
        }

        public static InformacaoImpressaoDLL RemoverCentralizado()
        {
            return new InformacaoImpressaoDLL(Acao.RemoverCentralizacao);
        }

        public static InformacaoImpressaoDLL ImprimirQrcode(String caminhoQrcode, TamanhoQrCode tamanhoQrCode)
        {
            return new InformacaoImpressaoDLL(caminhoQrcode, Acao.ImprimirQrcode, tamanhoQrCode);
        }

        public static InformacaoImpressaoDLL ImprimirCodigoDeBarras(String conteudo)
        {
            // Resolves to the text constructor with a null style, because the QR constructor
            // requires a size.
            return new InformacaoImpressaoDLL(conteudo, Acao.ImprimirCodigoDeBarras);
        }

        public static InformacaoImpressaoDLL ImprimirImagem(Bitmap bitmap)
        {
            return new InformacaoImpressaoDLL(bitmap, Acao.ImprimirImagem);
        }
    }
}
