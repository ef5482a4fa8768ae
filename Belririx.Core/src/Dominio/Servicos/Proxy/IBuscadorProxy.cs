/*
 * Declares one lookup that returns a System.Net IWebProxy.
 */
using System.Net;

namespace Belririx.Core.Dominio.Servicos.Proxy
{
    public interface IBuscadorProxy
    {
        IWebProxy ObterProxy();
    }
}
