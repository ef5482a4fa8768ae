/*
 * Declares deleting one file by name, or deleting under a base directory with optional filters and
 * a qtdDiasUltimaModificacao threshold that defaults to 0.
 */
using System.Collections.Generic;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public interface IExclusorArquivos
    {
        void ExcluirArquivo(string nomeArquivo);
        void Excluir(string diretorioBase, int qtdDiasUltimaModificacao = 0);
        void Excluir(string diretorioBase, IList<string> filtros, int qtdDiasUltimaModificacao = 0);
    }
}
