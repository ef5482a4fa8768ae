/*
 * Holds the details behind a banner: a numeric Cnpj, location, contact data, segment, version and
 * Razão Social, all in settable properties whose values are never checked.
 */
namespace Varejo.Core.Propaganda
{
    public class InformacaoBanner
    {
        public long Cnpj
        {
            get;
            set;
        }

        public string Uf
        {
            get;
            set;
        }

        /// <summary>
        /// Cidade is a number, while Uf is text.
        /// </summary>
        public long Cidade
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        public string NomeContato
        {
            get;
            set;
        }

        public string Telefone
        {
            get;
            set;
        }

        public string Celular
        {
            get;
            set;
        }

        public string Versao
        {
            get;
            set;
        }

        public string Segmento
        {
            get;
            set;
        }

        public string RazaoSocial
        {
            get;
            set;
        }

        /// <summary>
        /// Sets only Cnpj, Segmento and Versao, so the other string properties stay null and Cidade
        /// stays 0.
        /// </summary>
        public InformacaoBanner(long cnpj, string segmento, string versao)
        {
            this.Cnpj = cnpj;
            this.Segmento = segmento;
            this.Versao = versao;
        }

        /// <summary>
        /// Copies each argument to the property of the same name. Versao comes before segmento
        /// here, the reverse of the short constructor, so positional callers must follow this
        /// order.
        /// </summary>
        public InformacaoBanner(long cnpj, string uf, long cidade, string email, string nomeContato, string telefone, string celular, string versao, string segmento, string razaoSocial)
        {
            this.Cnpj = cnpj;
            this.Uf = uf;
            this.Cidade = cidade;
            this.Email = email;
            this.NomeContato = nomeContato;
            this.Telefone = telefone;
            this.Celular = celular;
            this.Versao = versao;
            this.Segmento = segmento;
            this.RazaoSocial = razaoSocial;
        }
    }
}
