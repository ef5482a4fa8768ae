/*
 * Each member has an XmlEnum numeric string for XML serialization and a StringValue media type
 * string. For any member other than NaoDefinido, BelririxSmtpClient passes ObterValorString of the
 * value as the attachment's content type. The numeric values match the XmlEnum strings.
 */
namespace Belririx.Email.Enum
{
    using System.Xml.Serialization;
    using Belririx.Core.Atributos;

    public enum TipoArquivo
    {
        [XmlEnum("1")]
        [StringValue("")]
        NaoDefinido = 1,

        [XmlEnum("2")]
        [StringValue("application/pdf")]
        Pdf = 2,

        [XmlEnum("3")]
        [StringValue("application/rtf")]
        Rtf = 3,

        [XmlEnum("4")]
        [StringValue("application/soap+xml")]
        Soap = 4,

        [XmlEnum("5")]
        [StringValue("application/zip")]
        Zip = 5,

        /// <summary>
        /// Xml carries application/octet-stream as its string, so attachments marked Xml go out
        /// with that media type.
        /// </summary>
        [XmlEnum("6")]
        [StringValue("application/octet-stream")]
        Xml = 6,

        [XmlEnum("7")]
        [StringValue("text/html")]
        Html = 7,

        [XmlEnum("8")]
        [StringValue("text/plain")]
        Plain = 8,

        [XmlEnum("9")]
        [StringValue("text/richtext")]
        RichText = 9,

        [XmlEnum("10")]
        [StringValue("image/gif")]
        Gif = 10,

        [XmlEnum("11")]
        [StringValue("image/jpeg")]
        Jpeg = 11,

        [XmlEnum("12")]
        [StringValue("image/tiff")]
        Tiff = 12
    }
}
