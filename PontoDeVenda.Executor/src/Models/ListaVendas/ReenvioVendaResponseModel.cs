namespace PontoDeVenda.Executor.Models.ListaVendas
{
    /// <summary>
    /// Outcome of re-sending a sale's note: success, the SEFAZ reason and its code.
    /// </summary>
    public class ReenvioVendaResponseModel
    {
        public bool Sucesso { get; set; }
        public string Motivo { get; set; }
        public int? CodigoSEFAZ { get; set; }
    }
}
