/*
 * Holds a print token and its identifier, both set by the constructor and publicly writable
 * afterward.
 */
namespace NotaConsumidor.Dominio.Impressao
{
    public class TokenImpressao
    {
        public TokenImpressao(string idToken, string token)
        {
            IdToken = idToken;
            Token = token;
        }

        public string IdToken { get; set; }
        public string Token { get; set; }
    }
}
