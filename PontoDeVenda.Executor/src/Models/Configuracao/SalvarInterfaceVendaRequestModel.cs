/*
 * Carries Usuario, Senha and Apelido for saving the sales interface, with no validation rules.
 */
namespace PontoDeVenda.Executor.Models.Configuracao
{
    public class SalvarInterfaceVendaRequestModel
    {
        public string Usuario { get; set; }

        public string Senha { get; set; }

        public string Apelido { get; set; }
    }
}
