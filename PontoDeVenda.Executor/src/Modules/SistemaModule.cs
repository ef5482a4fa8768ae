/*
 * Nancy module under "sistema" that reports the application version and whether it runs in a
 * development environment, both as success results.
 */
using Varejo.Core.Ambiente;
using PontoDeVenda.Executor.Modules.Base;
using Varejo.Nancy.Responses;
using System;

namespace PontoDeVenda.Executor.Modules
{
    public class SistemaModule : VarejoBaseModule
    {
        public SistemaModule(IAmbienteExecucao ambienteExecucao) : base("sistema")
        {
            this.Get["versao", Transacao.Nao] = _ => ResultadoOperacao.ComSucesso(VersaoSistema());

            // The anonymous object takes its property names from the expressions:
            // EhAmbienteDesenvolvimento and VersaoSistema.
            this.Get["ambiente-execucao"] = _ =>
                ResultadoOperacao.ComSucesso(new { ambienteExecucao.EhAmbienteDesenvolvimento, VersaoSistema = VersaoSistema() });
        }

        private static string VersaoSistema()
        {
            return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
        }
    }
}
