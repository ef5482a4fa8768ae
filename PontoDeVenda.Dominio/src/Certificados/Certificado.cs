using System;
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.Certificados
{
    /// <summary>
    /// A digital certificate: its file (compressed, by id), its password as stored ciphertext and its
    /// expiry. Only the active one is in use.
    /// </summary>
    public class Certificado : Entidade
    {
        protected Certificado()
        {
        }

        public Certificado(long idArquivo, string senha, DateTime dataExpiracao)
        {
            IdArquivo = idArquivo;
            Senha = senha;
            DataExpiracao = dataExpiracao;
            Ativo = true;
        }

        public virtual bool Ativo { get; protected set; }

        public virtual long IdArquivo { get; protected set; }

        public virtual string Senha { get; protected set; }

        public virtual DateTime DataExpiracao { get; protected set; }

        public virtual void Desativar()
        {
            Ativo = false;
        }
    }
}
