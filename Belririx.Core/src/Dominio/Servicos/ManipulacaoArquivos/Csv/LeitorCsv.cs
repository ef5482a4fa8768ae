/*
 * Reads a delimited text file line by line and returns typed values by column name. The
 * constructors open the file through ILeitorArquivoTexto and consume its first line as the header,
 * so the first LerLinha call lands on the first data line. Each LerLinha call replaces the current
 * line's values. ObterValor looks a column up by its header position in those values. The
 * delimiter, escape character and culture are set through write-only properties, and Dispose
 * closes the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Belririx.Core.Constante;
using System.Text;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos.Csv
{
    public class LeitorCsv : ILeitorCsv
    {
        private readonly ILeitorArquivoTexto leitorArquivo;
        private IList<string> cabecalho;
        private readonly string linhaCabecalho;
        private IList<string> valores;
        private string linha;

        private CultureInfo cultureInfo = Constantes.CulturePtBR;
        private char caracterEscape = '\"';
        private char caracterDelimitador = ';';

        public LeitorCsv(IArquivo arquivo, ILeitorArquivoTexto leitorArquivo)
        {
            this.leitorArquivo = leitorArquivo;
            leitorArquivo.AbrirArquivo(arquivo);
            this.linhaCabecalho = leitorArquivo.LerLinha();
            cabecalho = ObterCabecalhoDoArquivo(linhaCabecalho);
        }
        public LeitorCsv(string caminhoArquivo, ILeitorArquivoTexto leitorArquivo)
        {
            this.leitorArquivo = leitorArquivo;
            this.leitorArquivo.AbrirArquivo(caminhoArquivo);
            this.linhaCabecalho = this.leitorArquivo.LerLinha();
            cabecalho = ObterCabecalhoDoArquivo(linhaCabecalho);
        }

        public CultureInfo CultureInfo { set { this.cultureInfo = value; } }
        public char CaracterEscape { set { this.caracterEscape = value; } }
        /// <summary>
        /// Changing the delimiter splits the kept header line again, so column positions match
        /// values split with the new delimiter. The escape character plays no part in the header,
        /// which is a plain split.
        /// </summary>
        public char CaracterDelimitador { set { this.caracterDelimitador = value; cabecalho = ObterCabecalhoDoArquivo(linhaCabecalho); } }

        private string[] ObterCabecalhoDoArquivo(string linha)
        {
            return linha.Split(caracterDelimitador);
        }

        /// <summary>
        /// Turns delimiters inside each escaped span into the escape character, splits the line,
        /// then trims escapes from each field and turns inner escapes back into delimiters. With
        /// ';' and '"', a;"b;c";d becomes a;"b"c";d, splits into a, "b"c" and d, and yields a, b;c
        /// and d. An opening escape with no closing one ends the scan and leaves the rest of the
        /// line as it is.
        /// </summary>
        private string[] ObterValoresDaLinha(string linha)
        {
            var indexOfEscape = 0;
            while(linha.IndexOf(caracterEscape, indexOfEscape) != -1)
            {
                var idxEscapeA = linha.IndexOf(caracterEscape, indexOfEscape);
                var idxEscapeB = linha.IndexOf(caracterEscape, idxEscapeA + 1);

                if (idxEscapeB == -1)
                    break;

                var tam = idxEscapeB - idxEscapeA;

                if (idxEscapeA != -1 && idxEscapeB != -1)
                {
                    var valor = new StringBuilder(linha);
                    while(valor.ToString().IndexOf(caracterDelimitador, idxEscapeA, tam) != -1)
                    {
                        var idx = valor.ToString().IndexOf(caracterDelimitador, idxEscapeA, tam);
                        valor[idx] = caracterEscape;
                    }
                    linha = valor.ToString();
                }
                // Resumes after the closing escape, so the escapes just written inside the span
                // are not taken as new span bounds.
                indexOfEscape = idxEscapeB + 1;
            }

            var valores = new List<string>();
            foreach(var valor in linha.Split(caracterDelimitador))
            {
                valores.Add(valor.Trim(caracterEscape).Replace(caracterEscape, caracterDelimitador));
            }
            return valores.ToArray();
        }

        public bool LerLinha()
        {
            try
            {
                linha = leitorArquivo.LerLinha();
            }
            catch(Exception e)
            {
                throw new Exception("Erro ao ler linha do arquivo csv", e);
            }

            try
            {
                if(linha != null)
                {
                    valores = ObterValoresDaLinha(linha);
                    return true;
                }
                // At end of file values becomes null, so an ObterValor call after that fails and
                // is reported as a read error for the column.
                valores = null;
                return false;
            }
            catch(Exception e)
            {
                throw new Exception(string.Format("Erro ao tentar ler os valores da linha {0} no arquivo csv.", linha), e);
            }
        }

        public T ObterValor<T>(string coluna)
        {
            try
            {
                // A column absent from the header skips the try block and reaches the final throw.
                // A header column beyond the line's value count fails on the index and is wrapped
                // with the column and line. Conversion uses cultureInfo, so under a comma-decimal
                // culture "1,5" reads as 1.5.
                var indiceColuna = cabecalho.IndexOf(coluna);
                if (indiceColuna != -1)
                {
                    var valor = valores[indiceColuna];
                    return (T)Convert.ChangeType(valor, typeof (T), this.cultureInfo);
                }
            }
            catch(Exception e)
            {
                throw new Exception(string.Format("Erro ao ler valor da coluna {0} da linha {1}", coluna, linha), e);
            }
            throw new Exception(string.Format("Não foi possivel encontrar o valor da coluna {0} na linha {1}", coluna, linha));
        }

        public void Dispose()
        {
            leitorArquivo.FecharArquivo();
        }
    }
}
