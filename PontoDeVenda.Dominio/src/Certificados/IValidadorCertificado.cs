/*
 * Contract that checks raw certificate bytes together with their password and returns no value.
 */
namespace PontoDeVenda.Dominio.Certificados
{
    public interface IValidadorCertificado
    {
        void ValidarCertificado(byte[] byteArrayCertificado, string senha);
    }
}
