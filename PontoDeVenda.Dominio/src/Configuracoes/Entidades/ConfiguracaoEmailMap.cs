/*
 * Maps the e-mail sender settings to CONFIGURACAO_EMAIL. Only the port and the SSL flag are
 * required, and the text columns may be null.
 */
using Varejo.BancoDados;

namespace PontoDeVenda.Dominio.Configuracoes.Entidades
{
    public class ConfiguracaoEmailMap : MapeamentoBase<ConfiguracaoEmail>
    {
        public ConfiguracaoEmailMap()
            : base("CONFIGURACAO_EMAIL")
        {
            Map(c => c.EmailRemetente, "EMAIL_REMETENTE").Length(100);
            Map(c => c.NomeRemetente, "NOME_REMETENTE").Length(100);
            Map(c => c.UriServidorSmtp, "URI_SERVIDOR_SMTP").Length(255);
            // The SMTP password column is 500 characters wide, the same as the other stored
            // passwords.
            Map(c => c.SenhaSmtp, "SENHA_SMTP").Length(500);
            Map(c => c.PortaSmtp, "PORTA_SMTP").Not.Nullable();
            Map(c => c.UsaSsl, "USA_SSL").Not.Nullable();
        }
    }
}
