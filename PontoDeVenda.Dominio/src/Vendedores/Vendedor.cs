/*
 * Vendedor entity with a name, a numeric CPF and the Integrada flag, which starts false.
 */
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.Vendedores
{
    public class Vendedor : Entidade, IEntidadeIntegracao
    {
        public virtual string Nome { get; set; }
        /// <summary>
        /// Held as a long, so a CPF's leading zeros are not kept.
        /// </summary>
        public virtual long Cpf { get; set; }

        public virtual bool Integrada { get; set; }
        
        protected Vendedor()
        {
        }

        public Vendedor(string nome, long cpf)
        {
            Nome = nome;
            Cpf = cpf;
        }
    }
}
