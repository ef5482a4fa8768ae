/*
 * Builds the two customer e-mails of an NFC-e: one for the authorized note and one for its
 * cancellation. Both read the issuing company once per call for its razão social and take their
 * attachments from the attachment generator. The subject and body are fixed Portuguese texts
 * filled with the note's number, series and access key.
 */
using System.Collections.Generic;
using Belririx.Email.Entidades;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    /// <summary>
    /// The authorized note goes with its XML and PDF, the cancellation with the cancellation XML.
    /// </summary>
    internal class GeradorEmailNFCe : IGeradorEmailNFCe
    {
        private readonly IGeradorAnexosEmailNFCe geradorAnexosEmailNFCe;
        private readonly IRepositorioEmpresa repositorioEmpresa;

        public GeradorEmailNFCe(IGeradorAnexosEmailNFCe geradorAnexosEmailNFCe, IRepositorioEmpresa repositorioEmpresa)
        {
            this.geradorAnexosEmailNFCe = geradorAnexosEmailNFCe;
            this.repositorioEmpresa = repositorioEmpresa;
        }

        /// <summary>
        /// For note number 123 in series 1, the subject is "NFC-e 123 série 1 - " followed by the
        /// razão social. The body lines are joined with \n, and the last line carries the note's
        /// consultation URL. The XML attachment comes before the PDF.
        /// </summary>
        public EmailEnvio EmailNotaAutorizadaPara(Venda venda, IList<string> destinatarios)
        {
            var empresa = repositorioEmpresa.ObterEmpresa();
            return new EmailEnvio(destinatarios,
                string.Format("NFC-e {0} série {1} - {2}", venda.Nota.Numero, venda.Nota.Serie, empresa.RazaoSocial),
                string.Format("Segue a Nota Fiscal de Consumidor Eletrônica {0}, série {1}, emitida por {2}.\nChave de acesso: {3}\nConsulta: {4}",
                    venda.Nota.Numero, venda.Nota.Serie, empresa.RazaoSocial, venda.Nota.Chave, venda.Nota.UrlConsultaNFCe),
                new List<IAnexoEmail> { geradorAnexosEmailNFCe.CriarXmlNotaAutorizada(venda), geradorAnexosEmailNFCe.CriarPdfNotaAutorizada(venda) });
        }

        /// <summary>
        /// Same subject pattern with "Cancelamento da" in front. The body has the access key but no
        /// consultation URL. The only attachment is the cancellation XML, which needs a
        /// cancellation with a stored file.
        /// </summary>
        public EmailEnvio EmailNotaCanceladaPara(Venda venda, IList<string> destinatarios)
        {
            var empresa = repositorioEmpresa.ObterEmpresa();
            return new EmailEnvio(destinatarios,
                string.Format("Cancelamento da NFC-e {0} série {1} - {2}", venda.Nota.Numero, venda.Nota.Serie, empresa.RazaoSocial),
                string.Format("A Nota Fiscal de Consumidor Eletrônica {0}, série {1}, emitida por {2}, foi cancelada.\nChave de acesso: {3}",
                    venda.Nota.Numero, venda.Nota.Serie, empresa.RazaoSocial, venda.Nota.Chave),
                new List<IAnexoEmail> { geradorAnexosEmailNFCe.CriarXmlNotaCancelada(venda) });
        }
    }
}
