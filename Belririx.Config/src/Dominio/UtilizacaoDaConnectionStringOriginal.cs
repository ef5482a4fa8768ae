/*
 * Defines three modes, numbered 0 to 2, for using the original connection string.
 */
namespace Belririx.Config.Dominio
{
    public enum UtilizacaoDaConnectionStringOriginal
    {
        Nada = 0, 
        Substituir = 1, 
        Completar = 2
    }
}
