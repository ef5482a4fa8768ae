/*
 * Dictionary of database settings keyed by string; the protected constructor lets the serializer
 * rebuild its entries from SerializationInfo.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Belririx.Config.Dominio
{
    [Serializable]
    public class ConfiguracoesBanco : Dictionary<string, ConfigBancoDados>
    {
        public ConfiguracoesBanco()
        { }

        protected ConfiguracoesBanco(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
