using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using CsvHelper.Configuration;

using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;

namespace Belririx.EDocsPack.CSV.Relatorio
{
    /// <summary>
    /// <c>IGeradorRelatorioCSV</c> representa o utilitário responsável por gerar CSV
    /// </summary>
    public interface IGeradorRelatorioCSV
    {
        /// <summary>
        /// Gera <c>Relatório</c>, em formato CSV, a partir de uma lista de entidades do tipo
        /// <typeparamref name="TEntidade"/> e um mapeamento de colunas desse tipo de entidade,
        /// representado por <typeparamref name="TCsvClassMap"/>.
        /// </summary>
        /// <typeparam name="TEntidade">Classe/Tipo da entidade representada</typeparam>
        /// <typeparam name="TCsvClassMap">Mapeamento de colunas do tipo de entidade representado por
        ///                                <typeparamref name="TEntidade"/></typeparam>
        /// <param name="listaEntidadeCsv">Lista de entidades que representará as linhas do CSV</param>
        /// <param name="nomeRelatorioCsv">Nome que representa o arquivo CSV gerado</param>
        /// <param name="delimitador">Delimitador de coluna que será utilizado no arquivo CSV</param>
        /// <param name="cultureInfo">Cultura dos dados que serão gerados no arquivo CSV.
        /// Caso não informado, a cultura do arquivo CSV será representada por <see cref="Belririx.Core.Constante.Constantes.CulturePtBR"/></param>
        /// <param name="encoding">Encoding que será aplicado na geração do arquivo. Caso não informado,
        /// será utilizado o <see cref="Encoding.UTF8"/></param>
        Arquivo GerarRelatorio<TCsvClassMap, TEntidade>(IEnumerable<TEntidade> listaEntidadeCsv,
            String nomeRelatorioCsv,
            String delimitador = ";",
            CultureInfo cultureInfo = null,
            Encoding encoding = null)
            where TCsvClassMap : ClassMap<TEntidade>;
    }
}
