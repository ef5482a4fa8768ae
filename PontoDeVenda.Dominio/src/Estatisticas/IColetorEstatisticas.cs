/*
 * Contract that gathers usage statistics into an Estatisticas object.
 */
namespace PontoDeVenda.Dominio.Estatisticas
{
    public interface IColetorEstatisticas
    {
        Estatisticas ColetarEstatisticas();
    }

}
