/*
 * Supplies a Certificado value object, fully qualified so it resolves to the library type and not
 * the domain Certificado in this namespace.
 */
using Belririx.Certificado.Dominio.ObjetosDeValor;

namespace PontoDeVenda.Dominio.Certificados
{
    public interface IProvedorCertificado
    {
        Belririx.Certificado.Dominio.ObjetosDeValor.Certificado Obter();
    }
}
