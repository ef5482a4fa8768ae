/*
 * Builds PDF files from print objects. One overload takes a single object, one takes many objects
 * and a file name, and the third also takes a size limit and returns a list of files.
 */
using System.Collections.Generic;
using Belririx.Core.Dominio.Servicos.ManipulacaoArquivos;
using PrintService.Dominio.Entidades;

namespace PrintService.Dominio.Servico
{
    public interface IGeradorPdf
    {
        Arquivo GerarArquivo(ObjetoImpressao objetoImpressao);

        Arquivo GerarArquivo(IList<ObjetoImpressao> objetosImpressao, string nomeArquivo);

        List<Arquivo> GerarArquivo(IList<ObjetoImpressao> objetosImpressao, long tamanhoMaximo, string nomeArquivo);
    }
}
