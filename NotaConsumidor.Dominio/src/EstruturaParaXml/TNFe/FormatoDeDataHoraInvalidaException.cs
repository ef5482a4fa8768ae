/*
 * Exception whose message shows the rejected value and field name and lists the two accepted
 * date-time patterns, with and without offset.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    internal class FormatoDeDataHoraInvalidaException : System.Exception
    {
        public FormatoDeDataHoraInvalidaException(string dataInformada, string campo)
            : base(string.Format("O valor '{0}' para o campo '{1}' não corresponde aos formatos suportados. Os formatos são: 'yyyy-MM-ddTHH:mm:sszzz', 'yyyy-MM-ddTHH:mm:ss'.", dataInformada, campo))
        {
        }
    }
}
