namespace PontoDeVenda.Executor.Modules.Base
{
    /// <summary>
    /// Implicit values 0 to 2 follow declaration order, so reordering members changes their
    /// numbers. The other names stand for one of those three.
    /// </summary>
    public enum Transacao
    {
        Sim,
        Nao,
        TratadaInternamente,

        ComTransacao = Sim,
        Padrao = Sim,
        Persistencia = Sim,
        SomenteLeitura = Sim,
        Serializavel = Sim,
        SemTransacao = Nao,
        Nenhuma = Nao,
        Independente = TratadaInternamente
    }
}
