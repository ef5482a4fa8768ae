namespace PontoDeVenda.Executor.Models.ControleCadastral
{
    /// <summary>
    /// Which steps of the initial set-up are done.
    /// </summary>
    public class EstadoFluxoModel
    {
        public bool Configuracao { get; set; }
        public bool Empresa { get; set; }
        public bool Produto { get; set; }
        public bool RevistoTransacoesVarejo { get; set; }
        public bool Venda { get; set; }
    }
}
