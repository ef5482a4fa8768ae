/*
 * ProvedorDataHora calls this, then rereads the offset through IBuscadorOffsetHorarioBrasilia.
 */
namespace Varejo.Horario
{
    public interface IAtualizadorOffsetHorarioBrasilia
    {
        bool AtualizarOffsetHorarioBrasilia();
    }
}
