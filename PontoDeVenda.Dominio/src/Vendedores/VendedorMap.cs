/*
 * Maps Vendedor onto VENDEDOR with three required columns, and caps NOME at 60 characters.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Vendedores
{
    public class VendedorMap : MapeamentoBase<Vendedor>
    {
        public VendedorMap()
            : base("VENDEDOR")
        {
            Map(p => p.Integrada, "INTEGRADA").Not.Nullable();
            Map(v => v.Nome, "NOME").Not.Nullable().Length(60);
            Map(v => v.Cpf, "CPF").Not.Nullable();
        }
    }
}
