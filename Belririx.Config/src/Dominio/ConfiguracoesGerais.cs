/*
 * Dictionary of general settings keyed by string; the protected constructor lets the serializer
 * restore its entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Belririx.Config.Dominio
{
    [Serializable]
    public class ConfiguracoesGerais : Dictionary<string, ConfigGeral>
    {
        public ConfiguracoesGerais()
        { }

        protected ConfiguracoesGerais(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

    }
}
