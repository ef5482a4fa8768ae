/*
 * Maps the company to the EMPRESA table. Contact, address, accounting and blocking data are not
 * separate tables: each one is an NHibernate component whose properties become columns of the same
 * row. Municipality and country are the only foreign keys.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    public class EmpresaMap : MapeamentoBase<Empresa>
    {
        public EmpresaMap()
            : base("EMPRESA")
        {
            Map(e => e.Cnpj, "CNPJ").Not.Nullable();
            Map(e => e.RazaoSocial, "RAZAO_SOCIAL").Not.Nullable().Length(60);
            Map(e => e.NomeFantasia, "NOME_FANTASIA").Length(60);
            Map(e => e.InscricaoEstadual, "INSCRICAO_ESTADUAL").Length(14);
            // The enums are stored through CustomType rather than as plain strings, and both are
            // required.
            Map(e => e.CodigoRegimeTributario, "CODIGO_REGIME_TRIBUTARIO").CustomType<CodigoRegimeTributario>().Not.Nullable();
            Map(e => e.Segmento, "SEGMENTO").CustomType<Segmentos>().Not.Nullable();
            Map(e => e.Integrada, "INTEGRADA").Not.Nullable();

            // NHibernate loads a component as null when all of its columns are null, so a company
            // saved without contact data comes back with a null Contato. This is why the issuer
            // provider reads it with ?.
            Component(e => e.Contato, c =>
            {
                c.Map(x => x.Nome, "CONTATO_NOME").Length(60);
                c.Map(x => x.Email, "CONTATO_EMAIL").Length(60);
                c.Map(x => x.Telefone, "CONTATO_TELEFONE").Length(20);
                c.Map(x => x.Celular, "CONTATO_CELULAR").Length(20);
            });

            Component(e => e.Endereco, c =>
            {
                c.Map(x => x.Logradouro, "LOGRADOURO").Length(60);
                c.Map(x => x.Numero, "NUMERO").Length(60);
                c.Map(x => x.Complemento, "COMPLEMENTO").Length(60);
                c.Map(x => x.Bairro, "BAIRRO").Length(60);
                c.Map(x => x.Cep, "CEP");
                c.Map(x => x.Estado, "ESTADO").CustomType<Estado>();
                // Not.LazyLoad loads the municipality and country together with the company, so
                // their code and name can be read without a later lazy fetch.
                c.References(x => x.Municipio).Column("MUNICIPIO_ID").ForeignKey("EMPRESA_MUNICIPIO_FK").Not.LazyLoad();
                c.References(x => x.Pais).Column("PAIS_ID").ForeignKey("EMPRESA_PAIS_FK").Not.LazyLoad();
            });

            Component(e => e.DadosContabilidade, c =>
            {
                c.Map(x => x.Nome, "CONTABILIDADE_NOME").Length(60);
                c.Map(x => x.Contato, "CONTABILIDADE_CONTATO").Length(60);
                c.Map(x => x.Email, "CONTABILIDADE_EMAIL").Length(60);
                c.Map(x => x.Telefone, "CONTABILIDADE_TELEFONE").Length(20);
            });

            // DataBloqueio and OnboardingCompleto have no Not.Nullable, so both columns accept
            // nulls.
            Component(e => e.DadosBloqueio, c =>
            {
                c.Map(x => x.DataBloqueio, "DATA_BLOQUEIO");
                c.Map(x => x.OnboardingCompleto, "ONBOARDING_COMPLETO");
            });
        }
    }
}
