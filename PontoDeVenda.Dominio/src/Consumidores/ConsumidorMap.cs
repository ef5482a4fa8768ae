/*
 * Maps Consumidor to CONSUMIDOR and stores the address in the same row as a component. State is a
 * custom enum type, while municipality and country are references to other tables.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Consumidores
{
    public class ConsumidorMap : MapeamentoBase<Consumidor>
    {
        public ConsumidorMap()
            : base("CONSUMIDOR")
        {
            Map(c => c.Nome, "NOME").Length(60);
            // RepositorioConsumidor searches this column by exact value, so a CPF and a CNPJ share
            // it.
            Map(c => c.CpfCnpj, "CPF_CNPJ").Nullable();
            Map(c => c.Email, "EMAIL").Length(60);
            Map(c => c.Telefone, "TELEFONE").Nullable();
            Map(c => c.IdEstrangeiro, "ID_ESTRANGEIRO").Length(20);
            // The edit date and the integration flag are the only required consumer columns
            // besides the key.
            Map(c => c.DataUltimaEdicao, "DATA_ULTIMA_EDICAO").Not.Nullable();
            Map(c => c.Integrada, "INTEGRADA").Not.Nullable();

            // Every consumer gets a country, so the address never loads as null.
            Component(c => c.Endereco, e =>
            {
                e.Map(x => x.Logradouro, "LOGRADOURO").Length(60);
                e.Map(x => x.Numero, "NUMERO").Length(60);
                e.Map(x => x.Complemento, "COMPLEMENTO").Length(60);
                e.Map(x => x.Bairro, "BAIRRO").Length(60);
                e.Map(x => x.CEP, "CEP");
                e.Map(x => x.Estado, "ESTADO").CustomType<Estado>();
                // Not.LazyLoad fetches Municipio and Pais together with the consumer, so they can
                // be read after the session closes.
                e.References(x => x.Municipio).Column("MUNICIPIO_ID").ForeignKey("CONSUMIDOR_MUNICIPIO_FK").Not.LazyLoad();
                e.References(x => x.Pais).Column("PAIS_ID").ForeignKey("CONSUMIDOR_PAIS_FK").Not.LazyLoad();
            });
        }
    }
}
