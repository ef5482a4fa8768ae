using System;
using Belririx.Core.Dominio.Entidades;
using PontoDeVenda.Dominio.Consumidores.Enderecos;

namespace PontoDeVenda.Dominio.Consumidores
{
    /// <summary>
    /// A consumer holds either a CPF/CNPJ or a foreign id. Integrada starts false, so a new consumer
    /// counts as not yet sent.
    /// </summary>
    public class Consumidor : Entidade, IEntidadeIntegracao
    {
        public virtual string Nome { get; set; }

        public virtual long? CpfCnpj { get; set; }

        public virtual string Email { get; set; }

        public virtual long? Telefone { get; set; }

        public virtual string IdEstrangeiro { get; set; }

        public virtual DateTime DataUltimaEdicao { get; set; }

        public virtual Endereco Endereco { get; set; }

        public virtual bool Integrada { get; set; }
    }
}
