/*
 * The company's contact data, stored as prefixed columns of the company row; see EmpresaMap.
 */
namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    public class ContatoEmpresa
    {
        public virtual string Nome { get; set; }

        public virtual string Email { get; set; }

        public virtual string Telefone { get; set; }

        public virtual string Celular { get; set; }
    }
}
