/*
 * Maps Certificado to the CERTIFICADO table. Every column is required, and the stored password
 * column holds up to 500 characters.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Certificados
{
    public class CertificadoMap : MapeamentoBase<Certificado>
    {
        public CertificadoMap()
            : base("CERTIFICADO")
        {
            Map(c => c.Ativo, "ATIVO").Not.Nullable();
            Map(c => c.IdArquivo, "ARQUIVO_ID").Not.Nullable();
            Map(c => c.Senha, "SENHA").Not.Nullable().Length(500);
            Map(c => c.DataExpiracao, "DATA_EXPIRACAO").Not.Nullable();
        }
    }
}
