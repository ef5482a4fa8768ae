using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Consumidores.Enderecos;

namespace PontoDeVenda.Dominio.Localizacao
{
    /// <summary>
    /// Municipality keyed by its IBGE code. Read-only lookup data; the one with Estado EX stands for
    /// every address abroad.
    /// </summary>
    public class Municipio : Entidade
    {
        public virtual int Codigo { get; set; }

        public virtual string Nome { get; set; }

        public virtual Estado Estado { get; set; }
    }
}
