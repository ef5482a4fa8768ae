namespace Varejo.Core.Propaganda
{
    using System.Configuration;
    using System.Text;
    using System.Web;

    /// <summary>
    /// Gera urls do site de compras para uso no banner
    /// </summary>
    public class GeradorUrlGalnovan
    {
        private static string UrlGalnovan = ConfigurationManager.AppSettings["UrlCompraGalnovan"];

        /// <summary>
        /// Gera uma url do site de compras a partir de <see cref="InformacaoBanner"/>
        /// </summary>
        public static string GerarParaCompra(InformacaoBanner informacaoBanner)
        {
            // Email goes first because it opens the query with "?" and every later pair uses "&".
            // The "telefones" key is repeated so the phone and mobile numbers travel as two values
            // of one parameter. Null fields become empty values, so the key is still sent. Cnpj
            // and Uf are appended without encoding.
            var retorno = new StringBuilder(UrlGalnovan)
                .AppendFormat("?email={0}", HttpUtility.UrlEncode(informacaoBanner.Email))
                .AppendFormat("&nome={0}", HttpUtility.UrlEncode(informacaoBanner.NomeContato))
                .AppendFormat("&telefones={0}", HttpUtility.UrlEncode(informacaoBanner.Telefone))
                .AppendFormat("&telefones={0}", HttpUtility.UrlEncode(informacaoBanner.Celular))
                .AppendFormat("&cnpj={0}", informacaoBanner.Cnpj)
                .AppendFormat("&uf={0}", informacaoBanner.Uf)
                .AppendFormat("&cidade={0}", HttpUtility.UrlEncode(informacaoBanner.Cidade.ToString()))
                .AppendFormat("&razaoSocial={0}", HttpUtility.UrlEncode(informacaoBanner.RazaoSocial));

            return retorno.ToString();
        }
    }
}
