/*
 * Settings for one mail account: server, credentials, port and SSL flag, plus directories named
 * for received NFePack and CTePack files and for backups.
 */
using System;
using Belririx.Config.Dominio;

namespace Belririx.Config.Dominio
{
    [Serializable]
    public class ConfigEmail
    {
        public string Servidor { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public Int32 Porta { get; set; }
        public Boolean UtilizaSSL { get; set; }   
        public String DiretorioRecebimentoNFePack { get; set; }
        public String DiretorioRecebimentoCTePack { get; set; }
        public String DiretorioBackup { get; set; }
    }
}
