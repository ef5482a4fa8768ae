/*
 * Carries one sale for the third phase: the sale id, the company CNPJ, the seller's CPF when
 * known, and the sale XML as a string, all taken from the constructor arguments.
 */
namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class VendaGalnovanViewModel
    {
        public readonly long IdEntidade;

        public VendaGalnovanViewModel(long idVenda, long? vendedorCPF, long cnpjEmpresa, string xml)
        {
            IdEntidade = idVenda;
            VendedorCPF = vendedorCPF;
            CnpjEmpresa = cnpjEmpresa;
            XML = xml;
        }

        public long? VendedorCPF { get; set; }

        public long CnpjEmpresa { get; set; }

        public string XML { get; set; }
    }
}
