/*
 * Public operations for one integration pass, the metrics report, the blocking check and the SAT
 * question.
 */
namespace PontoDeVenda.IntegracaoGalnovan.Servicos
{
    public interface IServicoIntegracaoGalnovan
    {
        void Integrar();
        
        void AtualizarMetricas();
        
        void ConsultarBloqueio();
        
        bool EmpresaSat();
    }
}
