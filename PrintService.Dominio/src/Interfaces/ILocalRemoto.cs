/*
 * Read-only view of a remote location's file names and their count.
 */
using System.Collections.Generic;

namespace PrintService.Dominio.Interfaces
{
    public interface ILocalRemoto
    {
        bool TemArquivosDisponiveis { get; }

        IList<string> Arquivos { get; }

        int Count { get; }
    }
}
