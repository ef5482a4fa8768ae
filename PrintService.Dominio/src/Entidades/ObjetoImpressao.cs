/*
 * Describes a print job made of template pages of positioned content and/or whole PDFs held as
 * Base64, plus the target printer, operation type, destination folder and copy count. The
 * constructors chain, so every instance starts with empty lists and one copy before identification
 * or printer are set. The Tem properties guard against both null and empty lists, since both lists
 * have public setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrintService.Dominio.Enum;

namespace PrintService.Dominio.Entidades
{
    [Serializable]
    public class ObjetoImpressao : EntidadeImpressao
    {
        public const string IdentificadorRabbit = "objeto_impressao";

        public string NomeDocumento { get; set; }
        public string NomeImpressora { get; set; }
        public TipoOperacao TipoOperacao { get; set; }
        public string PastaDestino { get; set; }
        public int NumeroCopias { get; set; }

        public int QuantidadeTotalPaginasImpressao
        {
            // Counts every copy, e.g. 3 pages with NumeroCopias 2 give 6. PDF documents are not
            // counted, and a null PaginaImpressao list makes this throw.
            get { return NumeroCopias * PaginaImpressao.Count; }
        }

        public IList<PaginaImpressao> PaginaImpressao { get; set; }
        public IList<DocumentoImpressaoPDF> DocumentosImpressaoPDF { get; set; }

        public bool TemPaginaImpressao
        {
            get { return PaginaImpressao != null && PaginaImpressao.Any(); }
        }

        public bool TemDocumentosImpressaoPDF
        {
            get { return (DocumentosImpressaoPDF != null && DocumentosImpressaoPDF.Any()); }
        }

        public ObjetoImpressao()
        {
            PaginaImpressao = new List<PaginaImpressao>();
            DocumentosImpressaoPDF = new List<DocumentoImpressaoPDF>();
            // The baseline is one copy; CopiasAdicionais sets the total relative to this.
            NumeroCopias = 1;
        }

        public ObjetoImpressao(TipoOperacao tipoOperacao) : this()
        {
            TipoOperacao = tipoOperacao;
        }

        public ObjetoImpressao(TipoOperacao tipoOperacao, string identificacao, string nomeDocumento) : this(tipoOperacao)
        {
            Identificacao = identificacao;
            NomeDocumento = nomeDocumento;
        }

        public ObjetoImpressao(TipoOperacao tipoOperacao, string identificacao, string nomeDocumento, string nomeImpressora)
            : this(tipoOperacao, identificacao, nomeDocumento)
        {
            NomeImpressora = nomeImpressora;
        }

        public void AdicionarPaginaImpressao(PaginaImpressao paginaImpressao)
        {
            PaginaImpressao.Add(paginaImpressao);
        }

        public void AdicionarDocumentoImpressaoPDF(byte[] conteudoPDF)
        {
            // Bytes are converted to Base64 when added, so the list holds text rather than byte
            // arrays.
            var documentoImpressaoPDF = new DocumentoImpressaoPDF(Convert.ToBase64String(conteudoPDF));
            DocumentosImpressaoPDF.Add(documentoImpressaoPDF);
        }

        public void SetarTipoOperacao(TipoOperacao tipoOperacao)
        {
            TipoOperacao = tipoOperacao;
        }

        public void SetarNomeDocumento(string nomeDocumento)
        {
            NomeDocumento = nomeDocumento;
        }

        public void SetarNomeImpressora(string nomeImpressora)
        {
            NomeImpressora = nomeImpressora;
        }

        public void SetarPastaDestino(string pastaDestino)
        {
            PastaDestino = pastaDestino;
        }

        public void CopiasAdicionais(int numeroCopiasAdicionais)
        {
            // The argument counts extra copies over the single base copy, e.g. 2 gives
            // NumeroCopias 3; it replaces any earlier value rather than accumulating.
            NumeroCopias = 1 + numeroCopiasAdicionais;
        }

        public override string ToString()
        {
            return $"Identificação: {Identificacao} - Nome Documento: {NomeDocumento} - Nome Impressora: {NomeImpressora} - Diretório: {PastaDestino}";
        }
    }
}
