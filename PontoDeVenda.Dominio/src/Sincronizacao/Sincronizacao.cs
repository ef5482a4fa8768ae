using System;
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.Sincronizacao
{
    /// <summary>
    /// The single synchronization record. Id 0 means it has not been saved yet; its dates then hold
    /// DateTime.MinValue, i.e. "never".
    /// </summary>
    public class Sincronizacao : Entidade
    {
        public virtual DateTime DataUltimoEnvioEstatisticas { get; set; }

        public virtual DateTime DataUltimaGeracaoBackup { get; set; }
    }
}
