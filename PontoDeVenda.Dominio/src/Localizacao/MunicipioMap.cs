/*
 * Maps the Municipio entity, which lives in the consumer address namespace. Code and state are
 * required, and the name holds at most 60 characters.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Localizacao
{
    public class MunicipioMap : MapeamentoBase<Municipio>
    {
        public MunicipioMap()
            : base("MUNICIPIO")
        {
            Map(m => m.Codigo, "CODIGO").Not.Nullable();
            Map(m => m.Nome, "NOME").Not.Nullable().Length(60);
            // Stored as the IBGE state number.
            Map(m => m.Estado, "ESTADO").CustomType<Estado>().Not.Nullable();
        }
    }
}
