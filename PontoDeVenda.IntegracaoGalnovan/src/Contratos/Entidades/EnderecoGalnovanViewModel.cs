/*
 * Copies a company address into the nested address shape used by the company record. Municipality,
 * state and country are turned into numeric codes.
 */
using PontoDeVenda.Dominio.EmpresaEmissora;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class EnderecoGalnovanViewModel
    {
        public EnderecoGalnovanViewModel(EnderecoEmpresa endereco)
        {
            this.Logradouro = endereco.Logradouro;
            this.Numero = endereco.Numero;
            this.Cep = endereco.Cep;
            this.Complemento = endereco.Complemento;
            this.Bairro = endereco.Bairro;
            // Municipio and Pais must be set, or this throws. The state enum is sent as its
            // number.
            this.CodigoMunicipio = endereco.Municipio.Codigo;
            this.CodigoUF = (int)endereco.Municipio.Estado;
            this.CodigoPais = endereco.Pais.Codigo;
        }

        public string Logradouro { get; set; }

        public string Numero { get; set; }

        public int Cep { get; set; }

        public string Complemento { get; set; }

        public string Bairro { get; set; }

        public int CodigoMunicipio { get; set; }

        public int CodigoUF { get; set; }

        public int CodigoPais { get; set; }
    }
}
