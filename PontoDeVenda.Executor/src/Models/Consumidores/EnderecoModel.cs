/*
 * A consumer address with numeric municipality, country and state codes. The state code is also
 * exposed as the Estado enum through an unchecked cast, so null stays null.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;

namespace PontoDeVenda.Executor.Models.Consumidores
{
    public class EnderecoModel
    {
        public string Logradouro { get; set; }

        public string Numero { get; set; }

        public string Complemento { get; set; }

        public string Bairro { get; set; }

        public string Cep { get; set; }

        public int? CodigoMunicipio { get; set; }

        public int? CodigoPais { get; set; }

        public int? CodigoEstado { get; set; }

        public Estado? EstadoEnum => (Estado?) CodigoEstado;
    }
}
