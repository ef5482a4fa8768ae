// Stand-in for Microsoft.Web.Administration (IIS is a host program, not run here): ServerManager, Configuration
// and ConfigurationSection as IISManager calls them. The configuration lives in memory only; CommitChanges
// has no IIS to write to.
using System;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        private readonly Configuration configuracao = new Configuration();

        public Configuration GetApplicationHostConfiguration()
        {
            return configuracao;
        }

        public void CommitChanges()
        {
        }

        public void Dispose()
        {
        }
    }

    public class Configuration
    {
        private readonly Dictionary<string, ConfigurationSection> secoes = new Dictionary<string, ConfigurationSection>();

        public ConfigurationSection GetSection(string sectionPath)
        {
            ConfigurationSection secao;
            if (!secoes.TryGetValue(sectionPath, out secao))
            {
                secao = new ConfigurationSection();
                secoes.Add(sectionPath, secao);
            }

            return secao;
        }
    }

    public class ConfigurationSection
    {
        private readonly ConfigurationElementCollection colecao = new ConfigurationElementCollection();

        public ConfigurationElementCollection GetCollection()
        {
            return colecao;
        }
    }
}
