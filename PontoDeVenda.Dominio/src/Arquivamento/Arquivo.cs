using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.Arquivamento
{
    /// <summary>
    /// A stored file. Whether Conteudo is compressed depends on who stored it: images keep their raw
    /// bytes, XMLs and certificates are kept compressed.
    /// </summary>
    public class Arquivo : Entidade
    {
        protected Arquivo()
        {
        }

        public Arquivo(byte[] conteudo)
        {
            Conteudo = conteudo;
        }

        public virtual byte[] Conteudo { get; protected set; }
    }
}
