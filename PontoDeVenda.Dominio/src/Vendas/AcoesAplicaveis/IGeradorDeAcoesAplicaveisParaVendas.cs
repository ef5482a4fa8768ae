/*
 * Contract that maps a sale's situation to the actions that apply to it.
 */
using System.Collections.Generic;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.Vendas.AcoesAplicaveis
{
    public interface IGeradorDeAcoesAplicaveisParaVendas
    {
        IList<AcaoAplicavelVenda> ParaSituacao(SituacaoVenda situacao);
    }
}
