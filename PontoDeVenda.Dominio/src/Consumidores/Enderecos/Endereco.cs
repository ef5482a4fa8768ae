/*
 * Plain settable address data, mapped as a component. CEP is a nullable number and Estado a
 * nullable enum, while Municipio and Pais reference other entities.
 */
using PontoDeVenda.Dominio.Localizacao;

namespace PontoDeVenda.Dominio.Consumidores.Enderecos
{
    /// <summary>
    /// Consumer address, stored in the consumer's own row.
    /// </summary>
    public class Endereco
    {
        public virtual string Logradouro { get; set; }

        public virtual string Numero { get; set; }

        public virtual string Complemento { get; set; }

        public virtual string Bairro { get; set; }

        public virtual int? CEP { get; set; }

        public virtual Estado? Estado { get; set; }

        public virtual Municipio Municipio { get; set; }

        public virtual Pais Pais { get; set; }
    }
}
