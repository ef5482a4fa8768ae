/*
 * Loads IBPT tax-rate tables from CSV files in a TabelasIBPT folder under the application base
 * directory and caches them in a static dictionary. ObterTabelaIBPT first looks for a file tied to
 * the CNPJ, then for one named by UF, and finally uses an empty table. Whatever it finds is stored
 * under the CNPJ key. Reading tolerates faults: bad rows are skipped and a failed read still
 * yields a table, which is cached like any other.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using Belririx.Core.Constante;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos.Csv;
using log4net;

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos
{
    internal class TabelaIBPTDao : ITabelaIBPTDao
    {
        private readonly IBuscadorArquivos buscadorArquivos;
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TabelaIBPTDao(IBuscadorArquivos buscadorArquivos)
        {
            this.buscadorArquivos = buscadorArquivos;
        }

        /// <summary>
        /// The number is formatted without leading zeros, so cnpj 123 gives the pattern
        /// "*_123.csv", which matches any file name ending in "_123.csv".
        /// </summary>
        private TabelaIBPT BuscarTabelaIBPTPeloCnpj(long cnpj)
        {
            logger.DebugFormat("Buscando a tabela do IBPT para o cnpj {0}", cnpj);

            var chave = new ChaveDicionarioTabelasIBPT(cnpj);
            var nomeArquivoProcurado = string.Format("*_{0}.csv", cnpj);
            return BuscarTabelaIBPT(chave, nomeArquivoProcurado);
        }

        /// <summary>
        /// For uf "SP" the pattern is "TabelaIBPTaxSP*.csv", so any suffix after the state code is
        /// accepted.
        /// </summary>
        private TabelaIBPT BuscarTabelaIBPTPelaUF(string uf)
        {
            logger.DebugFormat("Buscando a tabela do IBPT para a uf {0}", uf);

            var chave = new ChaveDicionarioTabelasIBPT(uf);
            var nomeArquivoProcurado = string.Format("TabelaIBPTax{0}*.csv", uf);
            return BuscarTabelaIBPT(chave, nomeArquivoProcurado);
        }

        /// <summary>
        /// Returns null only when no file matches the pattern, which lets the caller fall through
        /// to the next lookup. Once a file is found, a table is always returned, even if it is
        /// empty or only partly read.
        /// </summary>
        private TabelaIBPT BuscarTabelaIBPT(ChaveDicionarioTabelasIBPT chaveDicionarioTabelas, string nomeArquivoProcurado)
        {
            if (dicionario.ContainsKey(chaveDicionarioTabelas))
            {
                return dicionario[chaveDicionarioTabelas];
            }

            var tabelaIBPT = new TabelaIBPT();

            var diretorioTabelaIBPT = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TabelasIBPT");
            logger.DebugFormat("Buscando a tabela do IBPT com o nome {0} em {1}", nomeArquivoProcurado, diretorioTabelaIBPT);

            var nomeArquivos = buscadorArquivos.BuscarArquivos(diretorioTabelaIBPT, nomeArquivoProcurado, SearchOption.TopDirectoryOnly).ToList();

            if (nomeArquivos.Any() == false)
                return null;

            // When several files match, names are sorted with the default string comparer and the
            // one that sorts highest is loaded.
            nomeArquivos.Sort();
            var nomeArquivo = nomeArquivos.Last();

            var arquivo = buscadorArquivos.ObterArquivo(nomeArquivo);

            logger.DebugFormat("Carregando aliquotas do arquivo {0}", nomeArquivo);

            try
            {
                using (var leitorIBPT = new LeitorCsv(arquivo, new LeitorArquivoTexto()))
                {
                    // Parsing with en-US culture makes a value such as "13.45" read as 13.45
                    // whatever the machine's culture is.
                    leitorIBPT.CultureInfo = Constantes.CultureEnUS;

                    while (leitorIBPT.LerLinha())
                    {
                        // A row that fails to parse is logged and skipped, and the remaining rows
                        // are still read.
                        try
                        {
                            var codigo = leitorIBPT.ObterValor<string>("codigo");
                            var tipoAliquota = leitorIBPT.ObterValor<string>("ex");
                            var tipoCodigo = leitorIBPT.ObterValor<string>("tipo");

                            var aliquotaFederalNacional = leitorIBPT.ObterValor<decimal>("nacionalfederal");
                            var aliquotaFederalImportado = leitorIBPT.ObterValor<decimal>("importadosfederal");
                            var aliquotaEstadual = leitorIBPT.ObterValor<decimal>("estadual");
                            var aliquotaMunicipal = leitorIBPT.ObterValor<decimal>("municipal");

                            tabelaIBPT.AdicionarAliquota(codigo, tipoAliquota, tipoCodigo, aliquotaFederalNacional, aliquotaFederalImportado, aliquotaEstadual, aliquotaMunicipal);
                        }
                        catch (Exception exception)
                        {
                            logger.Error("Erro ao ler linha do arquivo csv.", exception);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Rows added before the failure stay in the table, and that table is still
                // returned and then cached.
                logger.Error("Erro ao ler arquivo csv de aliquotas.", exception);
            }

            logger.Info("Arquivo de aliquotas carregado.");

            return tabelaIBPT;
        }

        /// <summary>
        /// The key holds only the CNPJ, so the uf argument matters only on the first call for a
        /// given CNPJ. Later calls get the cached table even with a different uf. Under concurrent
        /// first calls, GetOrAdd may run the loader more than once, but it keeps a single value.
        /// </summary>
        public TabelaIBPT ObterTabelaIBPT(long cnpj, string uf)
        {
            var chave = new ChaveDicionarioTabelasIBPT(cnpj);
            return dicionario.GetOrAdd(
                chave,
                novaChave => BuscarTabelaIBPTPeloCnpj(cnpj) ?? BuscarTabelaIBPTPelaUF(uf) ?? new TabelaIBPT());
        }

        /// <summary>
        /// Static, so the cache is shared by every instance and lives for the whole process.
        /// Nothing in this class removes entries.
        /// </summary>
        private static readonly ConcurrentDictionary<ChaveDicionarioTabelasIBPT, TabelaIBPT> dicionario =
            new ConcurrentDictionary<ChaveDicionarioTabelasIBPT, TabelaIBPT>();

        /// <summary>
        /// Cache key built from either a CNPJ or a UF, with the other part left at 0 or null.
        /// Equality compares both parts, so a CNPJ key never equals a UF key with a non-null UF.
        /// </summary>
        private class ChaveDicionarioTabelasIBPT
        {
            private long cnpj;
            private string uf;
            private bool Equals(ChaveDicionarioTabelasIBPT other)
            {
                return Cnpj == other.Cnpj && string.Equals(UF, other.UF);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Multiplying by 397 spreads the CNPJ bits before the UF hash is combined in;
                    // a null UF contributes 0.
                    return (Cnpj.GetHashCode() * 397) ^ (UF != null ? UF.GetHashCode() : 0);
                }
            }

            public ChaveDicionarioTabelasIBPT(long cnpj)
            {
                Cnpj = cnpj;
            }

            public ChaveDicionarioTabelasIBPT(string uf)
            {
                UF = uf;
            }

            private long Cnpj
            {
                get { return cnpj; }
                set { cnpj = value; }
            }

            private string UF
            {
                get { return uf; }
                set { uf = value; }
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                // Keys are equal only when the runtime types match exactly, and then the
                // comparison of both fields decides.
                if (obj.GetType() != GetType()) return false;
                return Equals((ChaveDicionarioTabelasIBPT)obj);
            }
        }
    }
}
