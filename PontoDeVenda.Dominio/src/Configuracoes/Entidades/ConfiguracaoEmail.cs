using Belririx.Core.Dominio.Entidades;
using Varejo.Core.Email;

namespace PontoDeVenda.Dominio.Configuracoes.Entidades
{
    /// <summary>
    /// Outgoing e-mail settings. SenhaSmtp holds the stored ciphertext, except on the copy built
    /// for a connection test.
    /// </summary>
    public class ConfiguracaoEmail : Entidade, IDadosEmail
    {
        public virtual string EmailRemetente { get; set; }

        public virtual string NomeRemetente { get; set; }

        public virtual string UriServidorSmtp { get; set; }

        public virtual string SenhaSmtp { get; set; }

        public virtual int PortaSmtp { get; set; }

        public virtual bool UsaSsl { get; set; }
    }
}
