namespace Varejo.Core.Ambiente
{
    using Belririx.Core.Atributos;

    /// <summary>
    /// Ambiente de emissão das notas para a sefaz
    /// </summary>
    public enum AmbienteEmissao
    {
        /// <summary>
        /// Ambiente de desenvolvimento
        /// </summary>
        [StringValue("Desenvolvimento")]
        Desenvolvimento = 0,

        /// <summary>
        /// Ambiente de produção
        /// </summary>
        [StringValue("Produção")]
        Producao = 1,

        /// <summary>
        /// Ambiente de homologação
        /// </summary>
        [StringValue("Homologação")]
        Homologacao = 2,

        /// <summary>
        /// Ambiente não definido
        /// </summary>
        [StringValue("Indefinido")]
        Indefinido = -1
    }
}
