using System;
using System.Drawing;
using System.IO;
using Root.Reports;

namespace PrintService.ImpressaoGDI.GeracaoPDF
{
    /// <summary>
    /// Representa um wrapper em volta da implementação de geração de relatório, para a criação do PDF
    /// </summary>
    public interface IRelatorioPdf
    {
        /// <summary>
        /// Determina se a fonte atual está no formato negrito
        /// </summary>
        bool FonteNegrito { set; }

        /// <summary>
        /// Determina se a fonte atual está no formato itálico
        /// </summary>
        bool FonteItalico { set; }

        /// <summary>
        /// Determina se a fonte atual está com o estilo atual como sublinhado
        /// </summary>
        bool FonteSublinhado { set; }

        /// <summary>
        /// Obtêm o relatório atual (Ex: Página atual e no futuro apóes encerrada será de todo o documento)
        /// </summary>
        /// <returns>Retorna o relatório atual</returns>
        Report ObterRelatorio();

        /// <summary>
        /// Retorna as propriedades da fonte atual
        /// </summary>
        /// <returns>Retorna as propriedades da fonte atual</returns>
        FontProp ObterPropriedadesFonte();

        /// <summary>
        /// Atualiza a fonte do relatório atual
        /// </summary>
        /// <param name="tipoFonte">Tipo de fonte em que será utilizado</param>
        /// <param name="tamanhoFonte">Tamanho da da fonte</param>
        /// <param name="corFonte">Cor da fonte</param>
        void AtualizarFonte(TipoFonteEnum tipoFonte, double tamanhoFonte, Color corFonte);

        /// <summary>
        /// Atualiza a fonte do relatório atual
        /// </summary>
        /// <param name="nomeFonte">Tipo de fonte em que será utilizado</param>
        /// <param name="tamanhoFonte">Tamanho da da fonte</param>
        /// <param name="corFonte">Cor da fonte</param>
        void AtualizarFonte(String nomeFonte, double tamanhoFonte, Color corFonte);

        /// <summary>
        /// Salvar o relatório atual no nome de arquivo fornecido
        /// </summary>
        /// <param name="nomeArquivo">Nome do arquivo que vai ser gerado, com path completo, ou apenas o nome</param>
        void Salvar(string nomeArquivo);

        /// <summary>
        /// Obtêm o relatório em bytes array (PDF)
        /// </summary>
        /// <returns>Retorna o relatório gerado em um bytes array</returns>
        byte[] ObterBytes();

        /// <summary>
        /// Obtêm a stream do relatório, para ao invés de trabalhar com o byte[], fazer conversões de stream
        /// </summary>
        /// <returns>Retorna a stream na qual esta o relatório gerado</returns>
        Stream ObterStream();
    }
}
