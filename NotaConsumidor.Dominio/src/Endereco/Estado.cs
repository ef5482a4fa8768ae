using Belririx.Core.Atributos;

namespace NotaConsumidor.Dominio.Endereco
{
    /// <summary>
    /// Same members and IBGE codes as PontoDeVenda.Dominio.Consumidores.Enderecos.Estado, which
    /// this project cannot reference; the two convert by int cast.
    /// States keyed by numeric IBGE state codes, with their display names in StringValue. EX = 99
    /// stands for abroad. The numbers may be stored or sent, so they must not be renumbered. Any
    /// added member needs its own StringValue for display.
    /// </summary>
    public enum Estado
    {
        [StringValue("Rondônia")] RO = 11,
        [StringValue("Acre")] AC = 12,
        [StringValue("Amazonas")] AM = 13,
        [StringValue("Roraima")] RR = 14,
        [StringValue("Pará")] PA = 15,
        [StringValue("Amapá")] AP = 16,
        [StringValue("Tocantins")] TO = 17,
        [StringValue("Maranhão")] MA = 21,
        [StringValue("Piauí")] PI = 22,
        [StringValue("Ceará")] CE = 23,
        [StringValue("Rio Grande do Norte")] RN = 24,
        [StringValue("Paraíba")] PB = 25,
        [StringValue("Pernambuco")] PE = 26,
        [StringValue("Alagoas")] AL = 27,
        [StringValue("Sergipe")] SE = 28,
        [StringValue("Bahia")] BA = 29,
        [StringValue("Minas Gerais")] MG = 31,
        [StringValue("Espírito Santo")] ES = 32,
        [StringValue("Rio de Janeiro")] RJ = 33,
        [StringValue("São Paulo")] SP = 35,
        [StringValue("Paraná")] PR = 41,
        [StringValue("Santa Catarina")] SC = 42,
        [StringValue("Rio Grande do Sul")] RS = 43,
        [StringValue("Mato Grosso do Sul")] MS = 50,
        [StringValue("Mato Grosso")] MT = 51,
        [StringValue("Goiás")] GO = 52,
        [StringValue("Distrito Federal")] DF = 53,
        [StringValue("Exterior")] EX = 99
    }
}
