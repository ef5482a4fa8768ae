using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.Localizacao
{
    /// <summary>
    /// Country keyed by its official code (Brasil is 1058). Read-only lookup data.
    /// </summary>
    public class Pais : Entidade
    {
        public virtual int Codigo { get; set; }

        public virtual string Nome { get; set; }
    }
}
