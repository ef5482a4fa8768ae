/*
 * Builds the consolidation pipeline from six consolidators in a fixed order, with the note key
 * first and the tax information last, and hands them to ConsolidadorNFCe. Each call to Obter
 * creates new instances, but the IBPT table cache inside TabelaIBPTDao is static and so shared by
 * all of them.
 */
using System.Collections.Generic;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores;
using NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos;

namespace NotaConsumidor.EmissaoNota.Consolidacao
{
    internal class ConsolidadorNFCeFactory
    {
        public IConsolidadorNFCe Obter()
        {
            // The order of this list is the order in which Consolidar applies the consolidators to
            // the note.
            var listaDeConsolidadores = new List<IConsolidadorInformacoesNFCe>
            {
                new ConsolidadorChaveNFCe(),
                new ConsolidadorInformacoesDeContingencia(),
                new ConsolidadorCamposHomologacao(),
                new ConsolidadorVersaoAplicativo(),
                new ConsolidadorVersaoDaNFe(),
                new ConsolidadorInformacoesDeTributos(new TabelaIBPTDao(new BuscadorArquivos())),
            };

            return new ConsolidadorNFCe(listaDeConsolidadores);
        }
    }
}
