/*
 * Declares CPF and CNPJ checks over nullable longs or strings, each returning a bool.
 */
namespace Belririx.Core.Dominio.Servicos.Validacao
{
    public interface IValidadorCpfCnpj
    {
        bool ValidaCnpj(long? longCnpj);
        bool ValidaCpf(long? longCpf);
        bool ValidaCnpj(string longCnpj);
        bool ValidaCpf(string longCpf);
    }
}
