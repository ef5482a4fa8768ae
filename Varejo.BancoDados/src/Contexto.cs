/*
 * Base Fluent NHibernate class maps that entity maps build on. MapeamentoBase binds the table,
 * dynamic SQL and the key, and EntidadeAuditavelMap chains to that constructor and then adds the
 * audit columns.
 */
using System;
using FluentNHibernate.Mapping;
using Belririx.Core.Dominio.Entidades;
using Varejo.Core.Entidades;

namespace Varejo.BancoDados
{
    public abstract class MapeamentoBase<T> : ClassMap<T>
        where T : Entidade
    {
        protected const int TamanhoCampoIdString = 60;

        protected MapeamentoBase(string nomeTabela)
        {
            Table(nomeTabela);
            DynamicUpdate();
            DynamicInsert();
            // The key goes in column ID; for table VENDA the native generator is given the
            // sequence name SEQ_VENDA.
            Id(x => x.Id, "ID").GeneratedBy.Native("SEQ_" + nomeTabela);
        }
    }

    public abstract class EntidadeAuditavelMap<T> : MapeamentoBase<T> 
        where T : EntidadeAuditavel
    {
        protected EntidadeAuditavelMap(string nomeTabela) : base(nomeTabela)
        {
            Map(c => c.UsuarioLogado, "USUARIO_LOGADO").Not.Nullable();
            Map(c => c.DataOcorrencia, "DATA_OCORRENCIA").Not.Nullable();
            Map(c => c.IdInterfaceVenda, "INTERFACE_VENDA_FK").Not.Nullable();
            Map(c => c.UsuarioGerente, "USUARIO_GERENTE").Nullable();
        }
    }
}
