/*
 * Base entity that records who performed an operation, which sales interface it happened in, an
 * optional authorizing manager and when it occurred. The Obsolete attribute makes every use
 * produce a compiler warning.
 */
using Belririx.Core.Dominio.Entidades;
using System;

namespace Varejo.Core.Entidades
{
    /// <summary>
    /// Entidade que adiciona suporte à auditoria
    /// </summary>
    [Obsolete("O PDV gratuito não suportará auditorias")]
    public class EntidadeAuditavel : Entidade
    {
        /// <summary>
        /// Pessoa logada
        /// </summary>
        public virtual string UsuarioLogado { get; protected set; }

        /// <summary>
        /// Data e hora da ocorrência
        /// </summary>
        public virtual DateTime DataOcorrencia { get; protected set; }

        /// <summary>
        /// Identificador do sistema
        /// </summary>
        public virtual long IdInterfaceVenda { get; protected set; }

        /// <summary>
        /// Usuario gerente que autorizou a opereção
        /// </summary>
        public virtual string UsuarioGerente { get; protected set; }

        /// <summary>
        /// Parameterless constructor for derived types; it leaves the strings null,
        /// IdInterfaceVenda at zero and DataOcorrencia at DateTime.MinValue.
        /// </summary>
        protected EntidadeAuditavel() { }

        /// <summary>
        /// Cria uma nova entidade para auditoria
        /// </summary>
        /// <param name="idInterfaceVenda">Identificador do sistema</param>
        /// <param name="usuarioLogado">Usuário logado</param>
        /// <param name="usuarioGerente">Usuário gerente que atutorizou a operação</param>
        public EntidadeAuditavel(long idInterfaceVenda, string usuarioLogado, string usuarioGerente = null)
        {
            IdInterfaceVenda = idInterfaceVenda;
            UsuarioLogado = usuarioLogado;
            UsuarioGerente = usuarioGerente;
            // Uses local machine time at construction rather than a supplied value, so the
            // timestamp is the moment the object was created.
            DataOcorrencia = DateTime.Now;
        }
    }
}
