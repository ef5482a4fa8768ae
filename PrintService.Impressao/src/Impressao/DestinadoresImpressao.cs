/*
 * Resolves where a document goes: a printer name with an optional tray, or an output folder.
 * Values set on the document win over the service configuration, and a missing value throws. For
 * ordinary print objects, a name in host:port form followed by "@tray" is split into printer and
 * tray. GDI documents use a separate configured name and get no tray split.
 */
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using System;
using System.Text.RegularExpressions;
using Belririx.Core.Exceptions.BelririxCommons.PrintService;

namespace PrintService.Impressao.Impressao
{
    public class DestinadoresImpressao : IDestinadoresImpressao
    {
        public DestinoImpressao BuscarNomeImpressoraDestino(ObjetoImpressao objetoImpressao, ConfiguracoesPrintService configuracoesPrintService)
        {
            var nomeImpressora = BuscarNomeImpressora(objetoImpressao.NomeImpressora,
                configuracoesPrintService.NomeImpressoraComBandeja,
                objetoImpressao.Identificacao);

            // The regex is not anchored, so a host:port pattern anywhere in the name is enough.
            // Example: "impressora:9100@2" gives printer "impressora:9100" and tray "2", while
            // "HP@1" stays whole as the printer name.
            if (nomeImpressora.IndexOf("@", StringComparison.Ordinal) >= 0 && Regex.Match(nomeImpressora, @"([a-zA-Z0-9\.]+):(\d+)([@a-zA-Z0-9])*").Success)
            {
                // Only the first two parts are used; text after a second "@" is dropped.
                var destino = nomeImpressora.Split(new[] { "@" }, StringSplitOptions.None);
                var destinoImpressao = new DestinoImpressao { NomeImpressora = destino[0], Bandeja = destino[1] };

                return destinoImpressao;
            }
            else
            {
                var destinoImpressao = new DestinoImpressao { NomeImpressora = nomeImpressora };
                return destinoImpressao;
            }
        }

        public string BuscarNomeImpressoraDestino(DocumentoImpressaoGDI documentoImpressaoGdi, ConfiguracoesPrintService configuracoesPrintService)
        {
            var nomeImpressora = BuscarNomeImpressora(documentoImpressaoGdi.NomeImpressora,
                configuracoesPrintService.NomeImpressora,
                documentoImpressaoGdi.Identificacao);

            return nomeImpressora;
        }

        public string BuscarPastaDestino(ObjetoImpressao objetoImpressao, ConfiguracoesPrintService configuracoesPrintService)
        {
            // An empty value falls through, but a folder made only of spaces is accepted, unlike
            // the printer-name checks.
            if (!string.IsNullOrEmpty(objetoImpressao.PastaDestino))
                return objetoImpressao.PastaDestino;

            if (!string.IsNullOrEmpty(configuracoesPrintService.Pasta))
                return configuracoesPrintService.Pasta;

            throw new Exception("Não foi definido pasta de destino. Defina a pasta de destino na configuração do PrintService ou no Objeto de Impressão!");
        }

        private static string BuscarNomeImpressora(string nomeImpressoraDocumento, string nomeImpressoraConfiguradaPrintService, string identificacaoDocumentoSendoImpresso)
        {
            // Blank or whitespace-only names count as missing.
            if (!string.IsNullOrWhiteSpace(nomeImpressoraDocumento))
                return nomeImpressoraDocumento;

            if (!string.IsNullOrWhiteSpace(nomeImpressoraConfiguradaPrintService))
                return nomeImpressoraConfiguradaPrintService;

            throw new PrintServiceNomeImpressoraNaoInformadaException(identificacaoDocumentoSendoImpresso);
        }
    }
}
