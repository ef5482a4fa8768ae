/*
 * Copies four numeric printer settings (bits per second, data bits, stop bits, parity) from a
 * dynamic form into the configuration model. It only does so when the advanced-settings option
 * arrives as "on"; otherwise the model keeps its prior values.
 */
using Nancy.ModelBinding;
using PontoDeVenda.Executor.Models;
using PontoDeVenda.Executor.Models.Configuracao;
using PontoDeVenda.Executor.Modules.Base;
using System;
using Belririx.Certificado;

namespace PontoDeVenda.Executor.Modules
{
    public partial class ConfiguracaoModule : VarejoBaseModule
    {
        private static void ConfiguracaoAvancadaImpressora(ConfiguracaoImpressoraDadosModel configuracaoImpressoraModel, dynamic formulario)
        {
            // An HTML checkbox submits "on" when ticked, so any other value skips every
            // assignment.
            if (string.Equals("on", formulario["mostrarConfiguracaoAvancadaImpressora"].Value))
            {
                var bitsPorSegundoString = formulario["bitsPorSegundo"].Value;
                var bitsDadosString = formulario["bitsDados"].Value;
                var bitsParadaString = formulario["bitsParada"].Value;
                var paridadeString = formulario["paridade"].Value;

                // All four fields must be non-blank, so a partly filled form changes nothing.
                if (!string.IsNullOrWhiteSpace(bitsPorSegundoString) && !string.IsNullOrWhiteSpace(bitsDadosString) && !string.IsNullOrWhiteSpace(bitsParadaString) && !string.IsNullOrWhiteSpace(paridadeString))
                {
                    // Convert.ToInt32 throws FormatException on non-numeric text such as "96oo". A
                    // failure on a later field leaves the earlier fields already assigned.
                    configuracaoImpressoraModel.BitsPorSegundo = Convert.ToInt32(bitsPorSegundoString);
                    configuracaoImpressoraModel.BitsDados = Convert.ToInt32(bitsDadosString);
                    configuracaoImpressoraModel.BitsParada = Convert.ToInt32(bitsParadaString);
                    configuracaoImpressoraModel.Paridade = Convert.ToInt32(paridadeString);
                }
            }
        }
    }
}
