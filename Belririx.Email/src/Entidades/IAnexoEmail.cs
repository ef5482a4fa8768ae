/*
 * Exposes an attachment's name, content stream and type for building the mail attachment.
 */
namespace Belririx.Email.Entidades
{
    using System.IO;
    using Belririx.Email.Enum;

    public interface IAnexoEmail
    {
        string Nome { get; }
        Stream Arquivo { get; }
        TipoArquivo TipoArquivo { get; }
    }
}
