using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.Impressao
{
    /// <summary>
    /// StringValue holds the serial parity letter.
    /// </summary>
    public enum TipoParidade
    {
        [StringValue("N")]
        Nenhum = 1,

        [StringValue("E")]
        Par = 2,

        [StringValue("O")]
        Impar = 3,

        // Name the receipt printer uses for Nenhum.
        [StringValue("N")]
        NENHUMA = Nenhum
    }
}
