/*
 * Network communicator that hands the raw byte lines of a thermal document, together with the
 * destination string, to an EnviadorImpressaoEmRede, which does the sending.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;
using PrintService.Dominio.Interfaces;
using PrintService.Impressao.Impressao;

namespace PrintService.ImpressaoGDI.Comunicador
{
    public class ComunicadorImpressoraRede : IComunicadorImpressora
    {
        private readonly EnviadorImpressaoEmRede enviadorImpressao;

        public ComunicadorImpressoraRede(EnviadorImpressaoEmRede enviadorImpressao)
        {
            this.enviadorImpressao = enviadorImpressao;
        }

        public void Enviar(EntidadeImpressao entidadeImpressao, string destinoImpressao)
        {
            // Only DocumentoImpressaoTermica content is handled here; its LinhasConteudo are
            // forwarded as they are.
            var documentoTermico = entidadeImpressao as DocumentoImpressaoTermica;
            enviadorImpressao.EnviarImpressao(documentoTermico.LinhasConteudo, destinoImpressao);
        }
    }
}
