/*
 * Contract that removes the records created while working in the homologation environment.
 */
namespace PontoDeVenda.Dominio.Configuracoes.ViradaParaProducao
{
    public interface IRepositorioViradaParaProducao
    {
        void RemoverRegistrosDeHomologacao();
    }
}
