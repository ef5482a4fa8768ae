/*
 * Declares copying a directory with an overwrite flag and a copiarSubDiretorios flag that defaults
 * to true, and listing subdirectories as a List<string>.
 */
using System.Collections.Generic;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IGerenciadorDiretorio
    {
        string CopiarDiretorio(string origem, string destino, bool sobrescrever, bool copiarSubDiretorios = true);
        List<string> BuscarSubDiretorios(string diretorioBase);
    }
}
