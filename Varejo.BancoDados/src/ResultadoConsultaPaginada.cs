/*
 * Holds one page of query results together with the total count across all pages, and formats both
 * for logging.
 */
using System.Collections.Generic;
using System.Linq;

namespace Varejo.BancoDados
{
    public class ResultadoConsultaPaginada<T>
    {
        public long TotalRegistros { get; set; }

        public IList<T> Registros { get; set; }

        public override string ToString()
        {
            // Records are joined with ';' using each record's ToString, so Registros must be set
            // before this is called.
            return string.Format("ResultadoConsultaPaginada<{0}> - TotalRegistros: {1}. Registros: {2}.",
                typeof (T).Name, TotalRegistros, string.Join(";", Registros));
        }
    }
}
