/*
 * Builds the banner URL for a company. It appends the company's profile fields as a query string,
 * plus a token derived from the company's CNPJ and today's date.
 */
using System;
using System.Reflection;
using System.Text;
using System.Web;
using PontoDeVenda.Dominio.Criptografia;
using PontoDeVenda.Dominio.EmpresaEmissora;

namespace PontoDeVenda.Executor.Servicos.Propaganda
{
    public class FormatadorUrl
    {
        private const string TokenSalt = "TOKEN_SALT_PLACEHOLDER";

        public static string ParaBanner(string url, Empresa empresa)
        {
            // The token changes when the local day changes. The '/' in the custom format is the
            // current culture's date separator.
            var date = DateTime.Today.ToString("dd/MM/yyyy");
            
            // The encrypted text is the CNPJ, a colon and the formatted day, so a company gets the
            // same token for the whole day.
            string token = CriptografiaProvider.Criptografar(empresa.Cnpj + ":" + date, TokenSalt);

            // The '?' is appended directly, so url must not already contain a query string. Only
            // the contact name, phones, razão social and token are URL-encoded; segment, CNPJ,
            // version, state, city code and email are written as their ToString.
            var builder = new StringBuilder(url)
                .AppendFormat("?segmento={0}", empresa.Segmento)
                .AppendFormat("&cnpj={0}", empresa.Cnpj)
                .AppendFormat("&versao={0}", Assembly.GetExecutingAssembly().GetName().Version)
                .AppendFormat("&uf={0}", empresa.Endereco.Estado)
                .AppendFormat("&cidade={0}", empresa.Endereco.Municipio.Codigo)
                .AppendFormat("&email={0}", empresa.Contato.Email)
                .AppendFormat("&nomeContato={0}", HttpUtility.UrlEncode(empresa.Contato.Nome))
                .AppendFormat("&telefone={0}", HttpUtility.UrlEncode(empresa.Contato.Telefone))
                .AppendFormat("&celular={0}", HttpUtility.UrlEncode(empresa.Contato.Celular))
                .AppendFormat("&razaoSocial={0}", HttpUtility.UrlEncode(empresa.RazaoSocial))
                .AppendFormat("&token={0}", HttpUtility.UrlEncode(token));

            return builder.ToString();
        }
    }
}
