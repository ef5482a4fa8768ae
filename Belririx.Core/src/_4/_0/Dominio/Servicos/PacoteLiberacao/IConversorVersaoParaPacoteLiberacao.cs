/*
 * Declares two-way conversion between an IPacoteLiberacao and a version string.
 */
namespace Belririx.Core._4._0.Dominio.Servicos.PacoteLiberacao
{
    public interface IConversorVersaoParaPacoteLiberacao
    {
        string ConverterPacoteLiberacaoParaString(IPacoteLiberacao iPacoteLiberacao);

        IPacoteLiberacao ConverterStringParaPacoteLiberacao(string versao);
    }
}
