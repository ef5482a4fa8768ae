using System.Xml;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor
{
    /// <summary>
    /// One call and its answer: what was sent, the XML SEFAZ answered (the content of
    /// nfeResultMsg) and that XML read as TRetorno.
    /// </summary>
    public class InfConsultaWs<TEnvio, TRetorno>
    {
        public InfConsultaWs(InfConfiguracaoWs configuracao, TEnvio objetoEnviado, XmlDocument xmlEnviado)
        {
            Configuracao = configuracao;
            ObjetoEnviado = objetoEnviado;
            XmlEnviado = xmlEnviado;
        }

        public InfConfiguracaoWs Configuracao { get; private set; }

        public TEnvio ObjetoEnviado { get; private set; }

        public XmlDocument XmlEnviado { get; private set; }

        public XmlDocument XmlRetornado { get; set; }

        public TRetorno ObjetoRetornado { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, Xml retornado: {1}", Configuracao, XmlRetornado == null ? "nenhum" : XmlRetornado.OuterXml);
        }
    }
}
