/*
 * Records a stop request; a later call to FinalizarSeSinalizado ends the process with exit code 1
 * only if that request was made.
 */
using System;

namespace Belririx.Core._4._0.Dominio.Servicos.ServiceBuilder
{
    public class FinalizadorServico : IFinalizadorServico
    {
        bool Sinalizado;

        public void SinalizarParaFinalizar()
        {
            Sinalizado = true;
        }

        public void FinalizarSeSinalizado()
        {
            if (Sinalizado)
                Environment.Exit(1);
        }
    }
}
