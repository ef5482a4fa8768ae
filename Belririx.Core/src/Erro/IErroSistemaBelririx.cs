/*
 * Describes an error by int code, description, correction text and Exception, and redeclares
 * ToString.
 */
using System;

namespace Belririx.Core.Erro
{
    public interface IErroSistemaBelririx
    {
        int Codigo { get; }
        string Descricao { get; }
        string Correcao { get; }
        Exception Excecao { get; }

        string ToString();
    }
}
