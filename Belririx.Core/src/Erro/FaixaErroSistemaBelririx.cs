/*
 * Defines named, inclusive ranges of error codes, one per system, and checks a code against a
 * range. The constructor rejects a range whose De is above Ate. ValidarCodigoErroSistema throws
 * CodigoErroSistemaForaDaFaixaException, carrying the range's ToString text, when a code falls
 * outside. The static fields supply the ranges that base exceptions such as
 * ArquivoMortoBaseException and EdocsPackBaseException pass on.
 */
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core.Erro
{
    public class FaixaErroSistemaBelririx
    {
        public string NomeSistema { get; private set; }

        public int De { get; private set; }

        public int Ate { get; private set; }

        public FaixaErroSistemaBelririx(string nomeSistema, int de, int ate)
        {
            // Equal bounds are allowed and give a one-code range; because the static fields call
            // this constructor, a reversed pair among them would make the type's initialization
            // fail.
            if (de > ate)
                throw new DefinicaoFaixaErroException();
            NomeSistema = nomeSistema;
            De = de;
            Ate = ate;
        }

        public void ValidarCodigoErroSistema(int codigoErro)
        {
            // For example, with BelririxCommons a code of 31000 fails, while 30001 and 30999 pass.
            if (codigoErro < De || codigoErro > Ate)
                throw new CodigoErroSistemaForaDaFaixaException(ToString());
        }

        public override string ToString()
        {
            // AgenteNFCe renders as "de 10001 até 10999 para o Agente NFC-e", the text passed to
            // the out-of-range exception.
            return string.Format("de {0} até {1} para o {2}", De, Ate, NomeSistema);
        }
        /// <summary>
        /// None of the named system ranges below overlap one another; only the catch-all Belririx
        /// range covers the rest.
        /// </summary>
        public static readonly FaixaErroSistemaBelririx AgenteNFCe = new FaixaErroSistemaBelririx("Agente NFC-e", 10001, 10999);
        public static readonly FaixaErroSistemaBelririx AgenteNFCeBloqueio = new FaixaErroSistemaBelririx("Agente NFC-e Códigos Bloqueio", 19000, 19999);
        public static readonly FaixaErroSistemaBelririx NFePack = new FaixaErroSistemaBelririx("NFePack", 20001, 20999);
        public static readonly FaixaErroSistemaBelririx BelririxCommons = new FaixaErroSistemaBelririx("Belririx Commons", 30001, 30999);
        public static readonly FaixaErroSistemaBelririx NFSePack = new FaixaErroSistemaBelririx("NFSePack", 40001, 40999);
        public static readonly FaixaErroSistemaBelririx CTePack = new FaixaErroSistemaBelririx("CTePack", 50001, 50999);
        public static readonly FaixaErroSistemaBelririx MDFePack = new FaixaErroSistemaBelririx("MDFePack", 60001, 60999);
        public static readonly FaixaErroSistemaBelririx EdocsPack = new FaixaErroSistemaBelririx("EdocsPack", 70001, 70999);
        public static readonly FaixaErroSistemaBelririx Varejo = new FaixaErroSistemaBelririx("Belririx Varejo", 80001, 80999);
        public static readonly FaixaErroSistemaBelririx ArquivoMorto = new FaixaErroSistemaBelririx("Arquivo Morto", 90001, 90999);

        /// <summary>
        /// Spans the whole int range, so ValidarCodigoErroSistema accepts every code against it,
        /// and it overlaps all the other ranges.
        /// </summary>
        public static readonly FaixaErroSistemaBelririx Belririx = new FaixaErroSistemaBelririx("Belririx", int.MinValue, int.MaxValue);
    }
}
