/*
 * Contract that returns, as text messages, the registrations still missing for a given module
 * type.
 */
using PontoDeVenda.Dominio.ControleCadastral.Enums;
using System.Collections.Generic;

namespace PontoDeVenda.Dominio.ControleCadastral
{
    public interface IVerificadorCadastrosPendentes
    {
        List<string> VerificarPendencias(TipoCadastro tipoModulo);
    }
}
