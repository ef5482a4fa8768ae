/*
 * Paging request and result shapes for listing inutilizações. The request asks for a page number
 * and a page size. The response returns a record count plus a list of entries, each with its
 * series, number range, reason, homologation flag and failure text, and creation time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Inutilizacoes
{
    public class BuscarInutilizacoesRequestModel
    {
        /// <summary>
        /// Both paging fields are nullable so Required catches an omitted value; an explicit 0
        /// still passes validation.
        /// </summary>
        [Required(ErrorMessage = "É obrigatório informar a página.")]
        public int? Pagina { get; set; }
        
        [Required(ErrorMessage = "É obrigatório informar a quantidade de registros por página.")]
        public int? QuantidadeRegistrosPorPagina { get; set; }

        public override string ToString()
        {
            // Formats both fields as text, e.g. page 2 with 20 per page gives "Pagina: 2.
            // QuantidadeRegistrosPorPagina: 20."; a null value prints as empty.
            return string.Format("BuscarInutilizacoesRequestModel - Pagina: {0}. QuantidadeRegistrosPorPagina: {1}.", Pagina, QuantidadeRegistrosPorPagina);
        }
    }

    public class BuscarInutilizacoesResponseModel
    {
        public long TotalRegistros { get; set; }
        public IList<InutilizacaoResponseModel> Inutilizacoes { get; set; }
    }

    public class InutilizacaoResponseModel
    {
        public long Id { get; set; }
        public int Serie { get; set; }
        public int NumeracaoInicio { get; set; }
        public int NumeracaoFim { get; set; }
        public string Motivo { get; set; }
        
        public bool Homologada { get; set; }
        public string MotivoFalhaHomologacao { get; set; }
        
        public DateTime DataCriacao { get; set; }
    }
}
