/*
 * Holds one XML location string with value semantics. Two instances are equal, and hash alike,
 * only when their runtime types match and their LocalXml strings are ordinally equal, with two
 * nulls counting as equal.
 */
using Belririx.Core._4._0.Extensions;

namespace Belririx.Core.Artefato
{
    public class InformacoesArquivamentoArtefato
    {
        public InformacoesArquivamentoArtefato()
        { }

        public InformacoesArquivamentoArtefato(string localXml)
        {
            LocalXml = localXml;
        }

        public string LocalXml { get; set; }

        public virtual bool TemArquivo
        {
            get { return LocalXml.HasValue(); }
        }

        public override int GetHashCode()
        {
            // A null LocalXml hashes to 0, which agrees with Equals treating two nulls as equal.
            return (LocalXml != null ? LocalXml.GetHashCode() : 0);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a subclass instance never equals a base instance, even
            // with the same LocalXml.
            if (obj.GetType() != GetType()) return false;
            return string.Equals(LocalXml, ((InformacoesArquivamentoArtefato) obj).LocalXml);
        }

        public override string ToString()
        {
            return $"LocalXml {LocalXml}";
        }
    }
}
