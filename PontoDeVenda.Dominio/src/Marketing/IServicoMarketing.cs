/*
 * Marketing event notifications: one parameterless method per setup or usage milestone, such as
 * company registration, note emission or test sale, plus usage time in months.
 */
namespace PontoDeVenda.Dominio.Marketing
{
    public interface IServicoMarketing
    {
        void EmpresaCadastrada();
        void ConfiguracaoCadastrada();
        void CertificadoDigitalCadastrado();
        void EmailConfigurado();
        void TesteImpressao();
        void ProdutoCadastrado();
        void NFCeEmitida();
        void TransacaoVarejoCadastrada();
        void VendaTesteEfetuada();
        void PdvIniciado();
        void MudandoAmbienteParaHomologacao();
        void RegistrarTempoDeUso(int meses);
    }
}
