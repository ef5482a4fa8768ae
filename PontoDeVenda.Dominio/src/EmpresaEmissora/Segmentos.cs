/*
 * Business segments, with display text held in StringValue attributes. The explicit integers 1 to
 * 10 plus 20 are what stored values and casts map to, so renumbering members changes the meaning
 * of existing data.
 */
using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.EmpresaEmissora
{
    public enum Segmentos
    {
        [StringValue("Alimentos, bebidas, tabacaria")]
        AlimentosBebidasTabacaria = 1,

        [StringValue("Beleza e saúde")]
        BelezaSaude = 2,

        [StringValue("Eletrônicos, Eletrodomésticos, Móveis e Utensílios")]
        EletronicosEletrodomesticosMoveisUtensilios = 3,

        [StringValue("Entretenimento")]
        Entretenimento = 4,

        [StringValue("Lojas de departamentos, calçados, roupas e acessórios")]
        LojasDeDepartamentosCalcadosRoupasAcessorios = 5,

        [StringValue("Materiais de construção, elétricos, iluminação")]
        MateriaisConstrucaoEletricosIluminacao = 6,

        [StringValue("Peças e acessórios automotivos, combustíveis e lubrificantes")]
        PecasAcessoriosAutomotivosCombustiveisLubrificantes = 7,

        [StringValue("Carros, motos, caminhões")]
        CarrosMotosCaminhoes = 8,

        [StringValue("Pet Shop")]
        PetShop = 9,

        [StringValue("Bicicletas, peças e acessórios")]
        BicicletasPecasAcessorios = 10,

        /// <summary>
        /// VarejoEmGeral jumps to 20, so 11 to 19 are undefined. A cast such as (Segmentos)15
        /// yields an unnamed value rather than an error.
        /// </summary>
        [StringValue("Varejo em geral")]
        VarejoEmGeral = 20,
    }
}
