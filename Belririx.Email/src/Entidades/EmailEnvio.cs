namespace Belririx.Email.Entidades
{
    using System.Collections.Generic;

    public struct EmailEnvio
    {
        /// <summary>
        /// One shared empty array lets AddRange take a null list as if it were empty.
        /// </summary>
        private static readonly string[] ColecaoVazia = new string[0];
        private readonly List<string> todosOsDestinatarios;

        /// <summary>
        /// ": this()" lets the struct constructor assign the auto-properties that have private
        /// setters.
        /// </summary>
        public EmailEnvio(IList<string> destinatariosPara, IList<string> destinatariosComCopia, IList<string> destinatariosComCopiaOculta, string assunto, string corpoDaMensagem, IList<IAnexoEmail> anexos, bool contemConteudoHtml)
            : this()
        {
            this.todosOsDestinatarios = new List<string>();
            this.DestinatariosPara = destinatariosPara;
            this.DestinatariosComCopia = destinatariosComCopia;
            this.DestinatariosComCopiaOculta = destinatariosComCopiaOculta;
            this.Assunto = assunto;
            this.CorpoDaMensagem = corpoDaMensagem;
            this.Anexos = anexos;
            this.ContemConteudoHtml = contemConteudoHtml;
        }

        public EmailEnvio(IList<string> destinatarios, string assunto, string corpoDaMensagem, IList<IAnexoEmail> anexos, bool contemConteudoHtml)
            : this(destinatarios, null, null, assunto, corpoDaMensagem, anexos, contemConteudoHtml)
        {
        }

        public EmailEnvio(IList<string> destinatarios, string assunto, string corpoDaMensagem, IList<IAnexoEmail> anexos)
            : this(destinatarios, assunto, corpoDaMensagem, anexos, false)
        {
        }

        public EmailEnvio(string destinatario, string assunto, string corpoDaMensagem)
            : this(new List<string> { destinatario }, assunto, corpoDaMensagem, new List<IAnexoEmail>())
        {
        }

        public IList<string> DestinatariosPara { get; private set; }
        public IList<string> DestinatariosComCopia { get; private set; }
        public IList<string> DestinatariosComCopiaOculta { get; private set; }
        public string Assunto { get; private set; }
        public string CorpoDaMensagem { get; private set; }
        public IList<IAnexoEmail> Anexos { get; private set; }
        public bool ContemConteudoHtml { get; private set; }

        public bool PodeEnviar
        {
            get
            {
                // Only entries are counted, not their content: a To list holding one empty string
                // still counts, although BelririxSmtpClient skips that entry.
                if (DestinatariosPara != null && DestinatariosPara.Count > 0)
                {
                    return true;
                }

                if (DestinatariosComCopia != null && DestinatariosComCopia.Count > 0)
                {
                    return true;
                }

                return DestinatariosComCopiaOculta != null && DestinatariosComCopiaOculta.Count > 0;
            }
        }

        public IList<string> TodosDestinatarios
        {
            get
            {
                // The same list is cleared and refilled on every read, so an earlier result
                // changes on the next read; To {a}, CC null, Bcc {b} gives [a, b].
                this.todosOsDestinatarios.Clear();
                this.todosOsDestinatarios.AddRange(this.DestinatariosPara ?? (IList<string>)ColecaoVazia);
                this.todosOsDestinatarios.AddRange(this.DestinatariosComCopia ?? (IList<string>)ColecaoVazia);
                this.todosOsDestinatarios.AddRange(this.DestinatariosComCopiaOculta ?? (IList<string>)ColecaoVazia);

                return this.todosOsDestinatarios;
            }
        }
    }
}
