/*
 * Three service states with implicit values 0, 1 and 2, so Rodando is the default.
 */
namespace Belririx.Core.Windows
{
    public enum StatusServico
    {
        Rodando,
        Parado,
        Inexistente
    }
}
