using System.Xml;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    /// <summary>
    /// Sends a message to the SEFAZ service the configuration names. A failure before the message
    /// left throws NotaDoConsumidorException (the number may be used again); a failure after it
    /// left, a timeout included, throws ErroAposComunicacaoSefazException (the number is kept).
    /// </summary>
    public interface IComunicadorWebService
    {
        InfConsultaWs<TEnvio, TRetorno> EfetuarChamada<TEnvio, TRetorno>(InfConfiguracaoWs configuracao, TEnvio objetoEnviado, XmlDocument xmlEnviado);
    }
}
