/*
 * Enumerates two structure kinds with explicit values 0 and 1, so Simples is the default.
 */
namespace Belririx.Core.Artefato
{
    public enum TipoEstrutura
    {
        Simples = 0,
        ComArvorePorData = 1
    }
}
