/*
 * Accounting-office fields of the company, kept as CONTABILIDADE_ columns in the company row by
 * EmpresaMap.
 */
namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    /// <summary>
    /// The company's accounting office.
    /// </summary>
    public class DadosContabilidade
    {
        public virtual string Nome { get; set; }

        public virtual string Contato { get; set; }

        public virtual string Email { get; set; }

        public virtual string Telefone { get; set; }
    }
}
