namespace PontoDeVenda.Dominio.Configuracoes.ViradaParaProducao
{
    // responsabilidade: mudar o ambiente de emissão de homologação para produção
    public interface IMigradorAmbienteEmissao
    {
        /// <summary>
        /// Moves emission from the homologation environment to production.
        /// </summary>
        void MigrarParaProducao();
    }
}
