namespace PontoDeVenda.Executor.Models.Feedback
{
    /// <summary>
    /// The free-text feedback typed at the till.
    /// </summary>
    public class FeedbackRequestModel
    {
        public string Mensagem { get; set; }
    }
}
