/*
 * Empty base; fixtures that derive from it carry the Integracao test category.
 */
using NUnit.Framework;

namespace Belririx.Test
{
    [Category("Integracao")]
    public class TesteIntegracaoBase
    {
    }
}
