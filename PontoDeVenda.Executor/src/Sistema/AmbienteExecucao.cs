/*
 * Works out the fiscal emission environment once, in the static constructor, from the "Ambiente"
 * key of the "ambiente" configuration section. It falls back to Homologacao when the section is
 * missing, when the value is not an integer, or when the integer is not a defined AmbienteEmissao
 * member. EhAmbienteDesenvolvimento reports whether that resolved value is Homologacao.
 */
using System;
using System.Collections;
using System.Configuration;
using Varejo.Core.Ambiente;

namespace PontoDeVenda.Executor.Sistema
{
    class AmbienteExecucao : IAmbienteExecucao
    {
        private const string NomeArquivo = "ambiente";
        private const string NomePropriedade = "Ambiente";
        private static readonly AmbienteEmissao Ambiente;

        static AmbienteExecucao()
        {            
            // The direct cast requires the section's handler to return a Hashtable; any other type
            // throws InvalidCastException inside the static constructor.
            var entryParaNFCE = (Hashtable)ConfigurationManager.GetSection(NomeArquivo);
            if (entryParaNFCE == null)
            {
                Ambiente = AmbienteEmissao.Homologacao;                
                return;
            }

            var ambiente = (string)entryParaNFCE[NomePropriedade];
            int valor;
            if (!int.TryParse(ambiente, out valor))
            {
                Ambiente = AmbienteEmissao.Homologacao;                
                return;
            }

            // A number that parses but matches no enum member, for example a value outside the
            // defined ones, falls through to Homologacao below.
            if (Enum.IsDefined(typeof(AmbienteEmissao), valor))
            {
                Ambiente = (AmbienteEmissao)valor;
                return;
            }

            Ambiente = AmbienteEmissao.Homologacao;            
            return;
        }

        public bool EhAmbienteDesenvolvimento
        {
            // Because Ambiente is static and set once, configuration changes made after the type
            // is first used are not seen until the application domain restarts.
            get { return AmbienteEmissao.Homologacao == Ambiente; }
        }
    }
}
