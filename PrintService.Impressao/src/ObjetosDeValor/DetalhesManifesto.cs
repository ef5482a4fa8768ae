/*
 * Status, manifest entries and message describing a manifest result.
 */
namespace PrintService.Impressao.ObjetosDeValor
{
    public class DetalhesManifesto
    {
        public StatusManifesto StatusManifesto { get; set; }

        public Manifesto[] Manifestos { get; set; }

        public string Mensagem { get; set; }
    }
}
