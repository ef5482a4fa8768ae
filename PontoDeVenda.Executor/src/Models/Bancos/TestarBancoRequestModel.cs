/*
 * Holds four settable strings for a bank test request (URL, instance name, user, password), with
 * no validation.
 */
namespace PontoDeVenda.Executor.Models.Bancos
{
    public class TestarBancoRequestModel
    {
        public string Url { get; set; }

        public string NomeInstancia { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }
    }
}
