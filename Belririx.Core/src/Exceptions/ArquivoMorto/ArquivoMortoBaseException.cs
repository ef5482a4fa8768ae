/*
 * Base for Arquivo Morto exceptions: hands the given error to BelririxBaseException together with
 * the Arquivo Morto range, 90001 to 90999.
 */
using Belririx.Core.Erro;

namespace Belririx.Core.Exceptions.ArquivoMorto
{
    public abstract class ArquivoMortoBaseException : BelririxBaseException<IErroSistemaBelririx>
    {
        protected ArquivoMortoBaseException(IErroSistemaBelririx erroSistemaBelririx)
            : base(erroSistemaBelririx, FaixaErroSistemaBelririx.ArquivoMorto)
        {
        }
    }
}
