/*
 * Stores an image as a reference to an Arquivo plus its MIME type and TipoImagem.
 */
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Dominio.Arquivamento
{
    /// <summary>
    /// An image file with its MIME type (e.g. "image/png").
    /// </summary>
    public class Imagem : Entidade
    {
        /// <summary>
        /// Parameterless constructor for NHibernate to materialize rows; the virtual members let it
        /// build proxies.
        /// </summary>
        protected Imagem()
        {
        }

        public Imagem(Arquivo arquivo, string tipoConteudo, TipoImagem tipo)
        {
            Arquivo = arquivo;
            TipoConteudo = tipoConteudo;
            Tipo = tipo;
        }

        public virtual Arquivo Arquivo { get; protected set; }

        public virtual string TipoConteudo { get; protected set; }

        public virtual TipoImagem Tipo { get; protected set; }
    }
}
