/*
 * In-memory table of IBPT rates keyed by code, Ex and type, where "0" means a product and "1"
 * means a service. Rows are added through AdicionarAliquota. A lookup first tries the exact key,
 * then shorter prefixes of the code with an empty Ex, then any row whose code shares the first two
 * characters. A row found by a fallback is cached under the exact key. When nothing is found, the
 * public lookups log a warning and return a zero-rate row, which is not cached.
 */
#region

using System.Collections.Concurrent;
using System.Reflection;
using Belririx.Core._4._0.Extensions;
using log4net;

#endregion

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos
{
    internal class TabelaIBPT
    {
        private const string TipoParaProduto = "0";
        private const string TipoParaServico = "1";

        /// <summary>
        /// A concurrent dictionary, since lookups can insert fallback rows into it.
        /// </summary>
        private readonly ConcurrentDictionary<ChaveDicionarioAliquotas, AliquotaNCM> tabelaAliquotasIbpt;

        public TabelaIBPT()
        {
            tabelaAliquotasIbpt = new ConcurrentDictionary<ChaveDicionarioAliquotas, AliquotaNCM>();
        }

        public void AdicionarAliquota(string codigo, string ex, string tipo, decimal aliqNac,decimal aliqImp,
                                      decimal aliqEst, decimal aliqMunic)
        {
            var aliquota = new AliquotaNCM(codigo, ex, tipo, aliqNac,aliqImp, aliqEst, aliqMunic);
            var key = new ChaveDicionarioAliquotas(codigo, ex, tipo);
            // Adding a row with the same code, Ex and type replaces the earlier one; the last row
            // added wins.
            tabelaAliquotasIbpt.AddOrUpdate(key, aliquota, (chave, oldValue) => aliquota);
        }

        public AliquotaNCM ObterPeloNCM(string ncm, string exTipi)
        {
            AliquotaNCM aliquota = BuscarAliquota(ncm, TipoParaProduto, exTipi);

            if(aliquota != null)
                return aliquota;

            logger.WarnFormat("Aliquota para o ncm '{0}' não pode ser encontrada. Foi utilizado uma aliquota com percentual zero", ncm);

            // The zero-rate row is not stored, so the next lookup for this NCM repeats the search
            // and the warning.
            return new AliquotaNCM(ncm ?? string.Empty, exTipi, string.Empty, 0, 0, 0,0);
        }

        public AliquotaNCM ObterPeloCodigoDeServico(string cListServ)
        {

            // The code is run through RemoverCaracteresNaoNumericos and padded on the left with
            // zeros to at least four characters, so "105" becomes "0105" and null becomes "0000".
            cListServ = (cListServ ?? string.Empty).RemoverCaracteresNaoNumericos().PadLeft(4, '0');

            // Service rows are looked up with an empty Ex.
            AliquotaNCM aliquota = BuscarAliquota(cListServ, TipoParaServico, string.Empty);

            if (aliquota != null)
                return aliquota;

            logger.WarnFormat("Aliquota para o cListServ '{0}' não pode ser encontrada. Foi utilizado uma aliquota com percentual zero", cListServ);

            return new AliquotaNCM(cListServ, string.Empty, string.Empty, 0, 0, 0,0);
        }

        private AliquotaNCM BuscarAliquota(string ncm, string tipo, string exTipi)
        {
            // Nulls become empty strings so the key matches rows stored with empty fields.
            ncm = ncm ?? string.Empty;
            exTipi = exTipi ?? string.Empty;

            logger.DebugFormat("Buscando aliquota para o ncm {0}, exTIPI {1} e tipo {2}", ncm, exTipi, tipo);
	        
            var key = new ChaveDicionarioAliquotas(ncm, exTipi, tipo);

            if (tabelaAliquotasIbpt.ContainsKey(key))
            {
                return tabelaAliquotasIbpt[key];
            }

	        // Fallback order: first the longest matching prefix, then any code with the same first
	        // two characters.
	        var aliquotaDeTributos = BuscarAliquotaPeloGenero(ncm, tipo) ?? BuscarAliquotaComNCMDoMesmoGenero(ncm,tipo);

	        if (aliquotaDeTributos != null)
	        {
		        logger.DebugFormat("Adicionando uma nova aliquota para o ncm {0} e exTIPI {1} com percentual {2}", ncm,
		                           exTipi, aliquotaDeTributos.NacionalFederal);

                // The found rates are copied under the exact NCM and Ex, keeping the found row's
                // type, so the next lookup for this code hits the exact key directly.
                var aliquota = new AliquotaNCM(ncm, exTipi, aliquotaDeTributos.Tipo, aliquotaDeTributos.NacionalFederal, aliquotaDeTributos.ImportadosFederal, aliquotaDeTributos.Estadual, aliquotaDeTributos.Municipal);
                tabelaAliquotasIbpt.AddOrUpdate(key, aliquota, (chave, oldValue) => aliquota);

                return aliquota;
	        }
		
	        return null;
        }

        private AliquotaNCM BuscarAliquotaPeloGenero(string ncm, string tipo)
        {
            logger.DebugFormat("Buscando aliquota pelo genero do ncm {0}", ncm);

            if(ncm.Length >= 2)
            {
                // For example, "22030000" tries "2203000", then "220300", and so on down to "22",
                // each with an empty Ex. The longest prefix is tried first, so the most specific
                // row wins. The full code itself is not tried here, because the caller already
                // tried it.
                for (string sub = ncm.Remove(ncm.Length - 1); sub.Length >= 2; sub = sub.Remove(sub.Length - 1))
                {
                    var key = new ChaveDicionarioAliquotas(sub, string.Empty, tipo);

                    if (tabelaAliquotasIbpt.ContainsKey(key))
                    {
                        return tabelaAliquotasIbpt[key];
                    }
                }
            }

            return null;
        }

        private AliquotaNCM BuscarAliquotaComNCMDoMesmoGenero(string ncm, string tipo)
        {
            logger.DebugFormat("Buscando aliquota com o mesmo genero do ncm {0}", ncm);

            if (ncm.Length >= 2)
            {
                // Only the first two characters are compared. Dictionary enumeration order is not
                // specified, so when several rows share them, which one is returned is not fixed.
                string genero = ncm.Substring(0, 2);

                foreach (var key in tabelaAliquotasIbpt.Keys)
                {
                    if(key.Ncm.StartsWith(genero) && key.Tipo.Equals(tipo))
                    {
                        return tabelaAliquotasIbpt[key];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A single logger shared by all instances, named after this class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
