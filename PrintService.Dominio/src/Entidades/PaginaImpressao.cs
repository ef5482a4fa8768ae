/*
 * Describes one page of a template-based print: its positioned InformacaoImpressao elements, the
 * template string and its size, the page number and the copy count.
 */
using System;
using System.Collections.Generic;

namespace PrintService.Dominio.Entidades
{
    [Serializable()]
    public class PaginaImpressao
    {
        public IList<InformacaoImpressao> InformacoesImpressao { get; set; }
        public string Template { get; set; }
        public float AlturaTemplate { get; set; }
        public float LarguraTemplate { get; set; }
        public int Pagina { get; set; }
        public int NumeroCopias { get; set; }

        public PaginaImpressao()
        {
            InformacoesImpressao = new List<InformacaoImpressao>();
            // One copy by default; the template constructor chains here, so InformacoesImpressao
            // is never null after construction.
            NumeroCopias = 1;
        }

        public PaginaImpressao(string template, int pagina = 1):this()
        {
            Template = template;
            Pagina = pagina;
        }

        public void AdicionarInformacaoImpressao(InformacaoImpressao informacaoImpressao)
        {
            InformacoesImpressao.Add(informacaoImpressao);
        }

        public void CopiasAdicionais(int copiasAdicionais)
        {
            // Counts extra copies over the single base copy, e.g. 0 gives 1 and 2 gives 3,
            // replacing any earlier value.
            NumeroCopias = 1 + copiasAdicionais;
        }

        public void SetarAlturaTemplate(float alturaTemplate)
        {
            AlturaTemplate = alturaTemplate;
        }

        public void SetarLarguraTemplate(float larguraTemplate)
        {
            LarguraTemplate = larguraTemplate;
        }
    }
}
