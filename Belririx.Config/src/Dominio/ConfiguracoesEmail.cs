/*
 * List of email account settings, plus an interval between executions that the public constructor
 * sets to 20.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Belririx.Config.Dominio
{
    [Serializable]
    public class ConfiguracoesEmail : List<ConfigEmail>
    {
        private const int TEMPO_PADRAO_DE_INTERVALO_ENTRE_EXECUCOES = 20;

        public ConfiguracoesEmail()
        {
            IntervaloEntreExecucoes = TEMPO_PADRAO_DE_INTERVALO_ENTRE_EXECUCOES;
        }
        
        protected ConfiguracoesEmail(SerializationInfo info, StreamingContext context) { }

        public int IntervaloEntreExecucoes { get; set; }
    }
}
