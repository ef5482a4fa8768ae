/*
 * Origin of goods as a contiguous 0–8 code. By the member names, values 3, 5 and 8 split national
 * goods by imported content: above 40% up to 70%, up to 40%, and above 70%.
 */
namespace PontoDeVenda.Dominio.Produtos.Enums
{
    public enum OrigemMercadoria
    {
        Nacional = 0,
        EstrangeiraImportacaoDireta = 1,
        EstrangeiraAdquiridaNoMercadoInterno = 2,
        NacionalConteudoImportacaoSuperior40PorcentoInferiorIgual70Porcento = 3,
        NacionalProducaoConformidadeProcessosProdutivosLegislacaoAjustes = 4,
        NacionalConteudoImportacaoInferiorIgual40Porcento = 5,
        EstrangeiraImportacaoDiretaSemSimilarNacional = 6,
        EstrangeiraAdquiridaMercadoInternoSemSimilarNacional = 7,
        NacionalConteudoImportacaoSuperior70Porcento = 8
    }
}
