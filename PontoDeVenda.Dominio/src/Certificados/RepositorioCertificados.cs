/*
 * Writes and reads certificate records. Saving deactivates every certificate currently active
 * before adding the new one. Reading returns the most recently stored active record.
 */
using System;
using Belririx.Core.Dominio.Servicos.Xml;
using Belririx.NHibernate.Repositorios;
using PontoDeVenda.Dominio.Arquivamento;

namespace PontoDeVenda.Dominio.Certificados
{
    internal class RepositorioCertificados : Repositorio, IRepositorioCertificados
    {
        private readonly ICompactadorDescompactador compactador;

        public RepositorioCertificados(ICompactadorDescompactador compactador)
        {
            this.compactador = compactador;
        }

        /// <summary>
        /// The new certificate becomes the only active one; its file is kept compressed.
        /// </summary>
        public void SalvarCertificado(byte[] byteArrayCertificado, string senha, DateTime dataExpiracao)
        {
            // Each previous certificate is saved as inactive one by one. With none active, the
            // loop does nothing.
            foreach (var anterior in BuscarTodos<Certificado>(c => c.Ativo))
            {
                anterior.Desativar();
                SalvarOuAtualizar(anterior);
            }

            // The file is saved first because the new Certificado refers to it by arquivo.Id.
            var arquivo = new Arquivo(compactador.CompactarArquivo(byteArrayCertificado));
            SalvarOuAtualizar(arquivo);

            SalvarOuAtualizar(new Certificado(arquivo.Id, senha, dataExpiracao));
        }

        public Certificado ObterCertificadoAtual()
        {
            // If more than one record is still active, the most recent one wins. Returns null when
            // none is active.
            return BuscarMaisRecente<Certificado>(c => c.Ativo);
        }
    }
}
