namespace PontoDeVenda.Executor.Modules.Base
{
    /// <summary>
    /// Implicit values 0 to 2 follow declaration order, so reordering members changes their
    /// numbers.
    /// </summary>
    public enum Transacao
    {
        Sim,
        Nao,
        TratadaInternamente
    }
}
