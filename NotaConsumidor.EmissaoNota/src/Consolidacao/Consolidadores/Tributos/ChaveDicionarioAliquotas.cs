/*
 * Value key for the IBPT rate dictionary: two keys are equal when Ncm, Ex and Tipo match as
 * strings, and the hash is built from the same three fields. As a result, lookups find rows by
 * their content rather than by the key instance.
 */
namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores.Tributos
{
    internal class ChaveDicionarioAliquotas
    {
        public override int GetHashCode()
        {
            unchecked
            {
                // A null field hashes as 0. Multiplying by 397 before each XOR makes field order
                // count, so swapped values usually give different hashes.
                int hashCode = (Ncm != null ? Ncm.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Ex != null ? Ex.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tipo != null ? Tipo.GetHashCode() : 0);
                return hashCode;
            }
        }

        protected bool Equals(ChaveDicionarioAliquotas other)
        {
            return string.Equals(Ncm, other.Ncm) && string.Equals(Ex, other.Ex) && string.Equals(Tipo, other.Tipo);
        }

        public ChaveDicionarioAliquotas(string ncm, string ex, string tipo)
        {
            Ncm = ncm;
            Ex = ex;
            Tipo = tipo;
        }

        /// <summary>
        /// The setters are public, but changing a field of a key already stored in a dictionary
        /// would leave its entry unreachable under the new hash.
        /// </summary>
        public string Ncm { get; set; }
        public string Ex { get; set; }
        public string Tipo { get; set; }
 
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so an instance of a subclass never equals a base key.
            if (obj.GetType() != GetType()) return false;
            return Equals((ChaveDicionarioAliquotas) obj);
        }
    }
}
