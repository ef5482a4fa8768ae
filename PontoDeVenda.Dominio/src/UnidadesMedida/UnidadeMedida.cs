using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.UnidadesMedida
{
    /// <summary>
    /// Unit of measure; the description is the commercial unit printed on the note (e.g. "UN").
    /// </summary>
    public class UnidadeMedida : Entidade
    {
        public virtual string Descricao { get; set; }
    }
}
