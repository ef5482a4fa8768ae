/*
 * Root configuration object that groups the database, general and email settings, each exposed
 * through a read-only property whose getter never returns null.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Belririx.Config.Dominio
{
	/// <summary>
	/// No property has a setter, so callers fill the collections by adding to them, and the private
	/// fields are what gets serialized.
	/// </summary>
	[Serializable]
    public class BelririxConfig
    {
        private ConfiguracoesBanco configuracoesBanco = new ConfiguracoesBanco();

        public ConfiguracoesBanco ConfiguracoesBanco
        {
            get
            {
                // When the field is null, for example after deserialization that did not restore
                // it, an empty collection is created and stored on first read so later reads share
                // it; the two getters below follow the same pattern.
                if (configuracoesBanco == null)
                {
                    configuracoesBanco = new ConfiguracoesBanco();
                }
                return configuracoesBanco;
            }
        }

        private ConfiguracoesGerais configuracoesGerais = new ConfiguracoesGerais();

        public ConfiguracoesGerais ConfiguracoesGerais
        {
            get
            {
                if (configuracoesGerais == null)
                {
                    configuracoesGerais = new ConfiguracoesGerais();
                }
                return configuracoesGerais;
            }
        }

        private ConfiguracoesEmail configuracoesEmail = new ConfiguracoesEmail();

        public ConfiguracoesEmail ConfiguracoesEmail
        {
            get
            {
                if (configuracoesEmail == null)
                {
                    configuracoesEmail = new ConfiguracoesEmail();
                }
                return configuracoesEmail;
            }
        }
    }
}
