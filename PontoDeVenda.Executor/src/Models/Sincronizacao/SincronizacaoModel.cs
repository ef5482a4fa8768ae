/*
 * Sync state holding the nullable time when statistics were last sent.
 */
using System;

namespace PontoDeVenda.Executor.Models.Sincronizacao
{
    public class SincronizacaoModel
    {
        public DateTime? DataUltimoEnvioEstatisticas { get; set; }
    } 
}
