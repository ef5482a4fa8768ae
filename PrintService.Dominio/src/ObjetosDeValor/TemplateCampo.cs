/*
 * Maps one Campo element of an XML print template, read and written by XmlSerializer, into the
 * values the converter uses to build one printable element. The nullable enums and the font size
 * are reached from XML through string properties. An empty attribute therefore becomes null
 * instead of the enum's first value. The Specified properties report whether a value is present.
 */
using System.Xml.Serialization;
using PrintService.Dominio.Enum;

namespace PrintService.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Tag "Campo" do template de impressão, que é somente um objeto de valor transitório, assim para facilitar a criação de um objeto de 
    /// impressão executável, por isso nele existem poucas regras de negócio.
    /// </summary>
    [XmlRoot(ElementName = "Campo")]
    [XmlType(TypeName = "Campo")]
    public class TemplateCampo
    {
        /// <summary>
        /// A propriedade Tamanho da fonte na tag do campo deve utilizar como referência o valor <see cref="BaseFontSize"/>, ou seja O tamanho da fonte
        /// tem que ser a partir desse valor, pois nos templates padão foram criado a partir desse valor.
        /// </summary>
        [XmlIgnore]
        public const int BaseFontSize = 6;

        /// <summary>
        /// Tipo de Conteúdo transferido no Campo.
        /// </summary>
        [XmlAttribute]
        public TipoConteudoImpressao TipoConteudo { get; set; }

        /// <summary>
        /// Conteúdo que será renderizado para impressão dependendo do tipo de conteúdo.
        /// </summary>
        [XmlAttribute]
        public string Conteudo { get; set; }

        /// <summary>
        /// Posição X do conteúdo.
        /// </summary>
        [XmlAttribute]
        public int PosicaoX { get; set; }

        /// <summary>
        /// Posição Y do Conteúdo.
        /// </summary>
        [XmlAttribute]
        public int PosicaoY { get; set; }

        /// <summary>
        /// Tipos pré definidos, no caso temos suporte para os tipos da Pdf.
        /// </summary>
        [XmlIgnore]
        public TipoFontePdf? TipoFonte { get; set; }

        /// <summary>
        /// An empty attribute gives null. A name that is not in TipoFontePdf makes Enum.Parse throw
        /// ArgumentException, which stops deserialization. The name must match the enum's letter
        /// case.
        /// </summary>
        [XmlAttribute("TipoFonte")]
        public string TipoFonteString
        {
            get
            {
                return TipoFonte == null ? null : TipoFonte.ToString();
            }
            set
            {
                TipoFonte = string.IsNullOrEmpty(value) ? null : (TipoFontePdf?)System.Enum.Parse(typeof(TipoFontePdf), value);
            }
        }

        /// <summary>
        /// True only when a font type has been set.
        /// </summary>
        public bool TipoFonteSpecified { get { return TipoFonte != null; } }

        [XmlAttribute]
        public int Indice1
        {
            get;
            set;
        }

        /// <summary>
        /// Alinhamento do conteúdo.
        /// ESQUERDA é o padrão do sistema.
        /// </summary>
        [XmlAttribute]
        public AlinhamentoConteudoImpressao Alinhamento { get; set; }

        /// <summary>
        /// Nível de correção do QRCode,que varia do minimo para o máximo nessa ordem L<M<Q<H.
        /// Quando preenchido,sem xml.
        /// </summary>
        [XmlAttribute]
        public NivelCorrecaoErroQrCode NivelCorrecaoErroQrCode{ get; set; }

        /// <summary>
        /// Propriedade opcional.
        /// <para>A propriedade "Encoding" precisa ser cadastrado quando o QRCode possuir passagem de parâmetro com acentos.
        /// Ex: |ISO-8859-1|Nome da Igreja     
        /// </para>
        /// <para>
        /// Caso não tenha preenchimento, o Padrão será "UTF-8"
        /// </para>
        /// </summary>
        [XmlAttribute]
        public string Encoding { get; set; }

        /// <summary>
        /// Tamanho da fonte convertida em PDFs.
        /// Essa propriedade leva em consideração a constante de conversão que é <see cref="BaseFontSize"/>, assim se for 
        /// configurado 3 seria o tamanho do <see cref="BaseFontSize"/> vezes 3.
        /// </summary>
        [XmlIgnore]
        public float? TamanhoFonte { get; set; }

        [XmlAttribute("TamanhoFonte")]
        public string TamanhoFonteString
        {
            get
            {
                // When no size is set, this returns an empty string rather than null.
                // TamanhoFonteStringSpecified is then false, so the attribute is left out when
                // writing.
                return TamanhoFonte == null ? string.Empty : TamanhoFonte.ToString();
            }
            set
            {
                // Parsing follows the current culture's number format, so the decimal separator
                // the attribute needs depends on the machine.
                float tamanho;
                if (float.TryParse(value, out tamanho))
                {
                    // Sizes strictly between 4 and 70 are kept. Anything else, such as 3 or 72,
                    // becomes BaseFontSize, which is 6. Text that does not parse leaves
                    // TamanhoFonte unchanged, and null if it was never set.
                    TamanhoFonte = tamanho < 70 && tamanho > 4 ? tamanho : BaseFontSize;
                }
            }
        }

        public bool TamanhoFonteStringSpecified { get { return TamanhoFonte != null; } }

        [XmlAttribute]
        public float Largura { get; set; }
        /// <summary>
        /// A width of zero or less counts as unset and is left out when writing. Altura follows the
        /// same rule.
        /// </summary>
        public bool LarguraSpecified { get { return Largura > 0; } }

        [XmlAttribute]
        public float Altura { get; set; }
        public bool AlturaSpecified { get { return Altura > 0; } }

        [XmlAttribute]
        public string NomeImagem { get; set; }

        [XmlIgnore]
        public TipoCodigoBarras? TipoCodigoBarras { get; set; }

        [XmlAttribute("TipoCodigoBarras")]
        public string TipoCodigoBarrasString
        {
            get
            {
                return TipoCodigoBarras == null ? null : TipoCodigoBarras.ToString();
            }
            set
            {
                // Works like TipoFonteString: empty gives null, and an unknown or wrongly cased
                // name throws during deserialization.
                TipoCodigoBarras = string.IsNullOrEmpty(value) ? null : (TipoCodigoBarras?)System.Enum.Parse(typeof(TipoCodigoBarras), value);
            }
        }

        public bool TipoCodigoBarrasSpecified { get { return TipoCodigoBarras != null; } }
    }
}
