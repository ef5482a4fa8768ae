/*
 * Declares directory creation: create-if-missing, a child under an existing directory, and a tree
 * layout under a base directory, with or without a DateTime.
 */
using System;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface ICriadorDiretorio
    {
        void CriarSeNaoExistir(string path);
        string CriarFilho(string diretorioAtual, string proximoDiretorio);
        string CriarEmEstruturaArvore(string diretorioBase);
        string CriarEmEstruturaArvore(string diretorioBase, DateTime data);
    }
}
