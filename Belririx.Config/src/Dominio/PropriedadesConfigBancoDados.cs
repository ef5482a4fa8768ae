/*
 * String-to-string dictionary of extra database properties; the protected constructor lets the
 * serializer restore its entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Belririx.Config.Dominio
{
    [Serializable]
    public class PropriedadesConfigBancoDados : Dictionary<string, string>
    {
        public PropriedadesConfigBancoDados() { }

        protected PropriedadesConfigBancoDados(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
