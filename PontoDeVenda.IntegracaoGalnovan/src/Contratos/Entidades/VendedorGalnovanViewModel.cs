/*
 * Maps a seller into the second-phase record. Its id goes to a read-only field, and name and CPF
 * are copied along with the company CNPJ.
 */
using PontoDeVenda.Dominio.Vendedores;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class VendedorGalnovanViewModel
    {
        public readonly long IdEntidade;

        public VendedorGalnovanViewModel(Vendedor consumidor, long cnpjEmpresa)
        {
            this.IdEntidade = consumidor.Id;
            this.CnpjEmpresa = cnpjEmpresa;
            this.Nome = consumidor.Nome;
            this.Cpf = consumidor.Cpf;
        }

        public long CnpjEmpresa { get; set; }

        public string Nome { get; set; }

        public long Cpf { get; set; }
    }
}
