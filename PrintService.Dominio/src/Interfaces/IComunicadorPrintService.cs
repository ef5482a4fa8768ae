/*
 * Client-side contract for talking to a print service at a given host or address. The print
 * requests, one per document format, return a RespostaSolicitacaoImpressao. The update requests
 * send raw bytes and return a RetornoAtualizacao. The connection test and queue-count probes
 * return plain strings.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.DLL;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Enum;
using PrintService.Dominio.ObjetosDeValor;

namespace PrintService.Dominio.Interfaces
{
    public interface IComunicadorPrintService
    {
        RespostaSolicitacaoImpressao SolicitarImpressao(ObjetoImpressao objetoImpressao, string host);

        RetornoAtualizacao SolicitarAtualizacaoTemplates(byte[] templates, string host);

        RetornoAtualizacao SolicitarAtualizacaoPrintService(byte[] pacoteAtualizacao, string host);

        RespostaSolicitacaoImpressao SolicitarImpressaoGDI(DocumentoImpressaoGDI documentoImpressao, string host);

        RespostaSolicitacaoImpressao SolicitarImpressaoDLL(DocumentoImpressaoDLL documentoImpressao, string host);

        RespostaSolicitacaoImpressao SolicitarImpressaoTermica(DocumentoImpressaoTermica documentoImpressaoTermica, string host);

        /// <summary>
        /// Besides the host, it takes the printer name, the destination folder and whether to
        /// print, save or both.
        /// </summary>
        RespostaSolicitacaoImpressao SolicitarTesteImpressao(string host, string nomeImpressora, string pastaDestino, TipoOperacao tipoOperacao);

        string SolicitarTesteDeConexao(string endereco);

        string SolicitarQuantidadeDeImpressoesNaFila(string endereco);
    }
}
