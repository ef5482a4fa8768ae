/*
 * Contract that runs the scheduled email queue; it takes no arguments and returns nothing.
 */
namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    public interface IExecutorFilaEmailsAgendados
    {
        void Executar();
    }
}
