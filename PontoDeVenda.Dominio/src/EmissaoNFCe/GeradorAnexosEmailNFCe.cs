/*
 * Builds the e-mail attachments of a sale's note. All file names start with the note's access key.
 * The XMLs are read as text from the compressed file store by file id and encoded as UTF-8 bytes.
 * The PDF is rendered from the sale by the receipt generator.
 */
using System.Linq;
using System.Text;
using Belririx.Email.Entidades;
using Belririx.Email.Enum;
using PontoDeVenda.Dominio.CupomFiscal.PDF;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    /// <summary>
    /// Attachments named by the note's key: its stored XMLs and the receipt PDF.
    /// </summary>
    internal class GeradorAnexosEmailNFCe : IGeradorAnexosEmailNFCe
    {
        private readonly IArmazenadorArquivosCompactados armazenadorArquivosCompactados;
        private readonly IGeradorCupomFiscalPdf geradorCupomFiscalPdf;

        public GeradorAnexosEmailNFCe(IArmazenadorArquivosCompactados armazenadorArquivosCompactados, IGeradorCupomFiscalPdf geradorCupomFiscalPdf)
        {
            this.armazenadorArquivosCompactados = armazenadorArquivosCompactados;
            this.geradorCupomFiscalPdf = geradorCupomFiscalPdf;
        }

        public IAnexoEmail CriarXmlNotaAutorizada(Venda venda)
        {
            // The file is named like KEY-nfce.xml. Reading IdArquivoAutorizacao.Value throws
            // InvalidOperationException when the note has no stored authorization file, so this
            // expects an authorized note.
            return Xml(string.Format("{0}-nfce.xml", venda.Nota.Chave), venda.Nota.IdArquivoAutorizacao.Value);
        }

        public IAnexoEmail CriarPdfNotaAutorizada(Venda venda)
        {
            // The PDF is generated on every call and not read from storage.
            return new AnexoEmail(string.Format("{0}.pdf", venda.Nota.Chave), geradorCupomFiscalPdf.GerarPdf(venda), TipoArquivo.Pdf);
        }

        public IAnexoEmail CriarXmlNotaCancelada(Venda venda)
        {
            // Takes the last cancellation in the collection's order that has a stored XML. Last
            // throws InvalidOperationException when no cancellation has one.
            var cancelamento = venda.Cancelamentos.Last(c => c.IdArquivoXml.HasValue);
            return Xml(string.Format("{0}-can.xml", venda.Nota.Chave), cancelamento.IdArquivoXml.Value);
        }

        private IAnexoEmail Xml(string nome, long idArquivo)
        {
            return new AnexoEmail(nome, Encoding.UTF8.GetBytes(armazenadorArquivosCompactados.ObterConteudoXml(idArquivo)), TipoArquivo.Xml);
        }
    }
}
