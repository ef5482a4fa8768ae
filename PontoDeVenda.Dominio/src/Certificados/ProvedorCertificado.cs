/*
 * Turns the stored certificate record into the library's certificate value. It loads the newest
 * active record, reads its file back uncompressed from the file store, and decrypts the stored
 * password.
 */
using Belririx.Core.Dominio.Servicos.Criptografia;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;

namespace PontoDeVenda.Dominio.Certificados
{
    /// <summary>
    /// Opens the active certificate from its stored file and password; null when there is none.
    /// </summary>
    internal class ProvedorCertificado : IProvedorCertificado
    {
        private readonly IRepositorioCertificados repositorioCertificados;
        private readonly IArmazenadorArquivosCompactados armazenadorArquivosCompactados;

        public ProvedorCertificado(IRepositorioCertificados repositorioCertificados, IArmazenadorArquivosCompactados armazenadorArquivosCompactados)
        {
            this.repositorioCertificados = repositorioCertificados;
            this.armazenadorArquivosCompactados = armazenadorArquivosCompactados;
        }

        public Belririx.Certificado.Dominio.ObjetosDeValor.Certificado Obter()
        {
            var certificado = repositorioCertificados.ObterCertificadoAtual();
            if (certificado == null)
                return null;

            var bytes = armazenadorArquivosCompactados.ObterConteudoArquivo(certificado.IdArquivo);
            // The table keeps Senha encrypted, so CryptHelper decrypts it here. The bytes need no
            // further work, since ObterConteudoArquivo already decompressed them.
            return new Belririx.Certificado.Dominio.ObjetosDeValor.Certificado(bytes, CryptHelper.Descriptografar(certificado.Senha));
        }
    }
}
