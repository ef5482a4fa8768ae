using System;
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.GravacoesBackups
{
    /// <summary>
    /// One backup run: when it started and ended, its file and the message of its outcome.
    /// </summary>
    public class GravacaoBackup : Entidade
    {
        protected GravacaoBackup()
        {
        }

        public GravacaoBackup(string nomeArquivo)
        {
            NomeArquivo = nomeArquivo;
            DataInicio = DateTime.Now;
        }

        public virtual DateTime DataInicio { get; protected set; }

        public virtual DateTime? DataTermino { get; protected set; }

        public virtual string Mensagem { get; protected set; }

        public virtual string NomeArquivo { get; protected set; }

        public virtual void Terminar(string mensagem)
        {
            DataTermino = DateTime.Now;
            Mensagem = mensagem;
        }
    }
}
