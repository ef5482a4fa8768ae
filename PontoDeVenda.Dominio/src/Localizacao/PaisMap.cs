/*
 * Maps countries with a required code and a required name of at most 60 characters.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Localizacao
{
    public class PaisMap : MapeamentoBase<Pais>
    {
        public PaisMap()
            : base("PAIS")
        {
            Map(p => p.Codigo, "CODIGO").Not.Nullable();
            Map(p => p.Nome, "NOME").Not.Nullable().Length(60);
        }
    }
}
