/*
 * Value type that bundles the signature level, reference, namespace and canonicalization flag used
 * together for one signing.
 */
namespace Belririx.Core.Dominio.Servicos.Xml.InformacoesTrocadorTagXml
{
    public struct InformacaoAssinatura
    {
        public string Nivel { get; set; }

        public string Reference { get; set; }

        public string Namespace { get; set; }

        public bool UseDsigExcC14 { get; set; }

        /// <summary>
        /// Argument order (reference, then nivel) differs from property order; this()
        /// zero-initializes the struct first.
        /// </summary>
        public InformacaoAssinatura(string reference, string nivel, string ns, bool useDsigExcC14)
            : this()
        {
            Nivel = nivel;
            Reference = reference;
            Namespace = ns;
            UseDsigExcC14 = useDsigExcC14;
        }
    }
}
