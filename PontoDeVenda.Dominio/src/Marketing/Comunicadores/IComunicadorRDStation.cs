/*
 * Contract that sends a data object typed only as object, so its shape is not checked when
 * compiling.
 */
namespace PontoDeVenda.Dominio.Marketing.Comunicadores
{
    public interface IComunicadorRDStation
    {
        void Enviar(object dados);
    }
}
