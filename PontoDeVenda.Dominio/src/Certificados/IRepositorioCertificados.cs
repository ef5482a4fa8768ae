/*
 * Stores a certificate as raw bytes with its password and expiry date, and returns the current one
 * as the domain Certificado.
 */
using System;

namespace PontoDeVenda.Dominio.Certificados
{
    public interface IRepositorioCertificados
    {
        void SalvarCertificado(byte[] byteArrayCertificado, string senha, DateTime dataExpiracao);
        Certificado ObterCertificadoAtual();
    }
}
