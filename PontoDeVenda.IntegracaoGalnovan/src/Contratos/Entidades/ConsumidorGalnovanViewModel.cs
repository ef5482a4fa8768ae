/*
 * Flattens a consumer and its address into one object tagged with the issuing company's CNPJ,
 * copying each field in the constructor. The entity id goes into a read-only field that only the
 * constructor sets.
 */
using PontoDeVenda.Dominio.Consumidores;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class ConsumidorGalnovanViewModel
    {
        public readonly long IdEntidade;

        public ConsumidorGalnovanViewModel(Consumidor consumidor, long cnpjEmpresa)
        {
            this.IdEntidade = consumidor.Id;
            this.CnpjEmpresa = cnpjEmpresa;
            this.CpfCnpj = consumidor.CpfCnpj;
            this.Nome = consumidor.Nome;
            this.Email = consumidor.Email;

            // Telefone stays null when the consumer has no phone; otherwise it holds the number's
            // ToString text.
            if (consumidor.Telefone != null)
                this.Telefone = consumidor.Telefone.Value.ToString();

            // Endereco and its Municipio and Pais are read without null checks, so a consumer
            // lacking any of them throws here.
            this.Logradouro = consumidor.Endereco.Logradouro;
            this.Numero = consumidor.Endereco.Numero;
            this.Complemento = consumidor.Endereco.Complemento;
            this.Bairro = consumidor.Endereco.Bairro;
            this.Cep = consumidor.Endereco.CEP;
            this.CodigoMunicipio = consumidor.Endereco.Municipio.Codigo;
            // The state enum is sent as its numeric value, not its name.
            this.CodigoUF = (int)consumidor.Endereco.Municipio.Estado;
            this.CodigoPais = consumidor.Endereco.Pais.Codigo;
        }

        public long CnpjEmpresa { get; set; }

        public long? CpfCnpj { get; set; }

        public string Nome { get; set; }

        public string Email { get; set; }

        public string Telefone { get; set; }

        public string Logradouro { get; set; }

        public string Numero { get; set; }

        public string Complemento { get; set; }

        public string Bairro { get; set; }

        public int? Cep { get; set; }

        public int CodigoMunicipio { get; set; }

        public int CodigoUF { get; set; }

        public int CodigoPais { get; set; }
    }
}
