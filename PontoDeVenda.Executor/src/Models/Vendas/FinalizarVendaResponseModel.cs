/*
 * Returned after finishing a sale: the emission status, an optional number and series, and a list
 * of notes.
 */
using PontoDeVenda.Executor.Servicos.Vendas;
using System.Collections.Generic;

namespace PontoDeVenda.Executor.Models.Vendas
{
    public class FinalizarVendaResponseModel
    {
        public StatusOperacaoFinalizacao StatusEmissao { get; set; }
        public int? Numero { get; set; }
        public int? Serie { get; set; }
        public IList<string> Observacoes { get; set; }
    }
}
