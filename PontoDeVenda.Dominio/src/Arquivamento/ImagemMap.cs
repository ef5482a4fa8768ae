/*
 * Maps Imagem to the IMAGEM table with a required ARQUIVO_ID reference.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Arquivamento
{
    public class ImagemMap : MapeamentoBase<Imagem>
    {
        public ImagemMap()
            : base("IMAGEM")
        {
            Map(i => i.TipoConteudo, "TIPO_CONTEUDO").Not.Nullable().Length(60);
            Map(i => i.Tipo, "TIPO").CustomType<TipoImagem>().Not.Nullable();
            // Arquivo is loaded eagerly, so imagem.Arquivo is already filled whenever an image is
            // read.
            References(i => i.Arquivo).Column("ARQUIVO_ID").ForeignKey("IMAGEM_ARQUIVO_FK").Not.Nullable().Not.LazyLoad();
        }
    }
}
