/*
 * Consumer details returned to the client: name, identity document, the foreign flag, e-mail,
 * phone and the nested address.
 */
namespace PontoDeVenda.Executor.Models.Consumidores
{
    public class ConsumidorResponseModel
    {
        public string Nome { get; set; }

        public string Documento { get; set; }

        public bool EhEstrangeiro { get; set; }

        public string Email { get; set; }

        public string Telefone { get; set; }

        public EnderecoModel Endereco { get; set; }
    }
}
