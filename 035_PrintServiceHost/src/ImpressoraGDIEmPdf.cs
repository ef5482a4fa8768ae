// Stand-in for the Windows print spooler (a device; Mono here has no printer queue): an A4 (GDI) document sent to
// a printer is drawn with 024's own GDI-to-PDF renderer and kept as <folder>/<Identificacao>.pdf; the printer
// name is only logged.
using System;
using System.IO;
using System.Reflection;
using log4net;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;
using PrintService.ImpressaoGDI.GeracaoPDF;

namespace PrintService.Host
{
    public class ImpressoraGDIEmPdf : IComunicadorImpressoraGDI
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string pasta;

        public ImpressoraGDIEmPdf(string pasta)
        {
            this.pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pasta);
        }

        public void Enviar(EntidadeImpressao entidadeImpressao, string nomeImpressora)
        {
            var documento = (DocumentoImpressaoGDI)entidadeImpressao;
            var arquivo = Path.Combine(pasta, documento.Identificacao + ".pdf");
            Directory.CreateDirectory(pasta);
            File.WriteAllBytes(arquivo, new GeradorPdf().ObterPdf(documento));
            logger.InfoFormat("Documento GDI '{0}' da impressora '{1}' gravado em {2}", documento.Identificacao, nomeImpressora, arquivo);
        }
    }
}
