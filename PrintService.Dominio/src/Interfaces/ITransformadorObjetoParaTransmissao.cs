/*
 * Turns a value into the string to transmit, and rebuilds a T from such a string.
 */
namespace PrintService.Dominio.Interfaces
{
    public interface ITransformadorObjetoParaTransmissao
    {
        string TransformarParaConteudoAhTransmitir<T>(T objetoImpressao);

        T TransformarAhPartirDoConteudoTransmitido<T>(string conteudoTransmitido);
    }
}
