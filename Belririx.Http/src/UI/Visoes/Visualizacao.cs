/*
 * Holds one aggregated event summary. The JsonProperty attributes give its JSON keys Portuguese
 * labels, and the internal setters limit filling it to this assembly.
 */
using System;
using Newtonsoft.Json;

namespace Belririx.Http.UI.Visoes
{
    public class Visualizacao
    {
        [JsonProperty(PropertyName = "Evento")]
        public string Agrupador { get; internal set; }

        /// <summary>
        /// Serialized as a JavaScript Date constructor, which ConverterParaJson then wraps in
        /// quotes.
        /// </summary>
        [JsonProperty(PropertyName = "Primeira Ocorrência")]
        public DateTime PrimeiraOcorrencia { get; internal set; }
        
        [JsonProperty(PropertyName = "Última Ocorrência")]
        public DateTime UltimaOcorrencia { get; internal set; }
        
        [JsonProperty(PropertyName = "Total Ocorrências")]
        public int TotalOcorrencias { get; internal set; }
        
        /// <summary>
        /// Stays null when no info array is given, and the serializer settings then omit it.
        /// </summary>
        [JsonProperty(PropertyName = "Detalhes")]
        public Detalhes Detalhes { get; internal set; }
     
    }
}
