using System;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public class CriadorDiretorio : ICriadorDiretorio
    {
        /// <summary>
        /// Cria um diretorio a partir do path passado por parâmetro se ele não existir
        /// </summary>
        /// <param name="path">Diretorio a ser criado</param>
        public void CriarSeNaoExistir(string path)
        {
            // CreateDirectory also creates every missing parent, so a deep path needs no earlier
            // steps.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Cria um diretorio a partir do path passado por parâmetro se ele não existir
        /// </summary>
        /// <param name="pastaBase">Diretorio base</param>
        /// <param name="pastasFilhas">Diretorio a ser criado</param>
        public void CriarFilhos(string pastaBase, string[] pastasFilhas)
        {
            // Each name is joined to pastaBase on its own, so a name with separators builds a
            // deeper path and an absolute one replaces the base.
            foreach (var pastaFilha in pastasFilhas)
            {
                if (!Directory.Exists(Path.Combine(pastaBase, pastaFilha)))
                    Directory.CreateDirectory(Path.Combine(pastaBase, pastaFilha));
            }
        }

        /// <summary>
        /// Cria um diretório em uma estrutura de arvore a partir de um diretório base e da data do dia.
        /// A estrutura escolhida foi de dividir os arquivos primeiramente por Ano, depois por Mês e por Dia.
        /// Ex.: diretório_base/2013/01/01
        /// </summary>
        /// <param name="diretorioBase">Diretório base</param>
        /// <returns>Retorna o caminho todo, com o diretório criado</returns>
        public string CriarEmEstruturaArvore(string diretorioBase)
        {
            // Uses local time, so a run near midnight puts the file in the next day's folder.
            return CriarEmEstruturaArvore(diretorioBase, DateTime.Now);
        }

        /// <summary>
        /// Cria um diretório em uma estrutura de arvore a partir de um diretório base e de uma data.
        /// A estrutura escolhida foi de dividir os arquivos primeiramente por Ano, depois por Mês e por Dia.
        /// Ex.: diretório_base/2013/01/01
        /// </summary>
        /// <param name="diretorioBase">Diretório base</param>
        /// <param name="data">Data que será utilizada para a criação do diretório</param>
        /// <returns>Retorna o caminho todo, com o diretório criado</returns>
        public string CriarEmEstruturaArvore(string diretorioBase, DateTime data)
        {
            // The year is not padded, while month and day are padded to two digits so folders sort
            // in order: 2013/01/05, not 2013/1/5.
            var pastaAnual = CriarFilho(diretorioBase, data.Year.ToString());
            var pastaMensal = CriarFilho(pastaAnual, data.Month.ToString().PadLeft(2, '0'));
            var pastaDiaria = CriarFilho(pastaMensal, data.Day.ToString().PadLeft(2, '0'));

            return pastaDiaria;
        }

        /// <summary>
        /// Cria um diretório filho a partir de outro diretório e do nome do próximo diretório,
        /// caso ele ainda não exista.
        /// </summary>
        /// <param name="diretorioAtual">Diretório atual</param>
        /// <param name="proximoDiretorio">Nome do diretório que será criado</param>
        /// <returns>Retorna o caminho todo, com o diretório criado</returns>
        public string CriarFilho(string diretorioAtual, string proximoDiretorio)
        {
            // Existing folders are reused, so calling this again for the same date is harmless.
            var pastaFilha = Path.Combine(diretorioAtual, proximoDiretorio);

            if (!Directory.Exists(pastaFilha))
                Directory.CreateDirectory(pastaFilha);

            return pastaFilha;
        }
    }
}
