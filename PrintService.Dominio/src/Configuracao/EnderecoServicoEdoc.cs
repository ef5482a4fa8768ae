/*
 * Plain holder for a named service endpoint: a name, an address and a port, with a parameterless
 * constructor for serializers.
 */
namespace PrintService.Dominio.Configuracao
{
    public class EnderecoServicoEdoc
    {
        public string NomeEdoc { get; set; }

        public string Endereco { get; set; }

        public int Porta { get; set; }

        public EnderecoServicoEdoc()
        {
        }

        public EnderecoServicoEdoc(string nomeEdoc, string endereco, int porta)
        {
            NomeEdoc = nomeEdoc;
            Endereco = endereco;
            Porta = porta;
        }
    }
}
