namespace Belririx.Email
{
    using System;

    /// <summary>
    /// Splits a stored SMTP user setting into the login used to authenticate and the address used
    /// as sender and recipient.
    /// </summary>
    public sealed class AnalisadorCredencialEmail
    {
        public CredencialEmail Analisar(string credencial)
        {
            int indiceSeparadorCredenciais = credencial.LastIndexOf(';');

            string address;
            string login;

            if (indiceSeparadorCredenciais != -1)
            {
                //Se existe um ponto e vírgula, 'address;login'. Caso contrário 'address'
                address = credencial.Substring(0, indiceSeparadorCredenciais);
                login = credencial.Substring(indiceSeparadorCredenciais + 1);
            }
            else
            {
                //Caso não exista o ponto e vírgula assumimos que a credencial conita apenas o e-mail
                address = login = credencial;
            }

            return new CredencialEmail(login, address);
        }
    }

    public sealed class CredencialEmail
    {
        public CredencialEmail(string login, string address)
        {
            Login = login;
            Address = address;
        }

        /// <summary>
        /// A null credential throws NullReferenceException at LastIndexOf.
        /// </summary>
        public string Login { get; private set; }
        public string Address { get; private set; }
    }
}
