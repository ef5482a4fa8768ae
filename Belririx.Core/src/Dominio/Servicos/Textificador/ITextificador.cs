/*
 * Declares one string-to-string operation, Textificar, over a modelo argument.
 */
namespace Belririx.Core.Dominio.Servicos.Textificador
{
    public interface ITextificador
    {
        string Textificar(string modelo);
    }
}
