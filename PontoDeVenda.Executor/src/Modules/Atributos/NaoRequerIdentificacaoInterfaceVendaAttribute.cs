/*
 * Marker attribute that only classes can carry; it holds no data or behaviour.
 */
using System;

namespace PontoDeVenda.Executor.Modules.Atributos
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NaoRequerIdentificacaoInterfaceVendaAttribute : Attribute
    {
    }
}
