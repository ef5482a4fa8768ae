/*
 * The company's address, mapped into the company row. Cep is held as an int, so a CEP that starts
 * with zero loses that zero in this value. Municipio and Pais are entity references.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using PontoDeVenda.Dominio.Localizacao;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    public class EnderecoEmpresa
    {
        public virtual string Logradouro { get; set; }

        public virtual string Numero { get; set; }

        public virtual string Complemento { get; set; }

        public virtual string Bairro { get; set; }

        public virtual int Cep { get; set; }

        public virtual Estado Estado { get; set; }

        public virtual Municipio Municipio { get; set; }

        public virtual Pais Pais { get; set; }
    }
}
