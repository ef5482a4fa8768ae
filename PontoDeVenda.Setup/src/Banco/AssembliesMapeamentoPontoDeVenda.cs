/*
 * Lists one type per mapping assembly, here only VendaMap, and is passed to the NHibernate
 * initializer during database setup.
 */
using System;
using PontoDeVenda.Dominio.Vendas.Entidades.Mapeamentos;
using Varejo.BancoDados.Setup.Mapeamentos;

namespace PontoDeVenda.Setup.Banco
{
    public class AssembliesMapeamentoPontoDeVenda : AssembliesMapeamentoBase
    {
        public override Type[] UmTipoPorAssemblyMapeamento => new[]
        {
            typeof(VendaMap)
        };
    }
}
