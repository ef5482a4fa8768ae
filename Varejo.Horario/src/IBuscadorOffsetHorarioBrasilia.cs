/*
 * ProvedorDataHora adds this to DateTime.Now and treats null as missing.
 */
namespace Varejo.Horario
{
    public interface IBuscadorOffsetHorarioBrasilia
    {
        decimal? ObterOffsetMilisegundos();
    }
}
