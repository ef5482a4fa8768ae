/*
 * Request models for exporting XML documents, either by explicit ids or by a date range; the range
 * arrives as text and is parsed on demand with a shared pt-br culture.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.ExportacaoXmls
{
    public class ExportacaoXmlsPorIdsRequest
    {
        [Required]
        public long[] Ids { get; set; }
    }

    public class ExportacaoXmlsPorPeriodoRequest
    {
        /// <summary>
        /// A static culture shared by both date getters, so day comes before month when parsing.
        /// </summary>
        public static System.Globalization.CultureInfo CulturaPtBr = new System.Globalization.CultureInfo("pt-br");
        [Required]
        public string DataInicial { get; set; }

        public DateTime DataInicialDateTime { 
            get {
                // Parses on every read; Required only rejects a missing or blank string, so text
                // that does not parse throws FormatException here rather than during validation.
                return DateTime.Parse(this.DataInicial, CulturaPtBr);
            } 
        }

        [Required]
        public string DataFinal { get; set; }

        public DateTime DataFinalDateTime { 
            get {
                return DateTime.Parse(this.DataFinal, CulturaPtBr);
            } 
        }
    }
}
