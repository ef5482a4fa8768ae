// Stand-in for Microsoft.Web.Administration (IIS is a host program, not run here): configuration elements,
// their attributes and element collections as IISManager uses them, kept in memory.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public class ConfigurationElement
    {
        private readonly ConfigurationAttributeCollection atributos = new ConfigurationAttributeCollection();

        public ConfigurationAttributeCollection Attributes
        {
            get { return atributos; }
        }

        public object this[string attributeName]
        {
            get { return atributos[attributeName].Value; }
            set { atributos[attributeName].Value = value; }
        }
    }

    public class ConfigurationAttribute
    {
        public object Value { get; set; }
    }

    public class ConfigurationAttributeCollection
    {
        private readonly Dictionary<string, ConfigurationAttribute> atributos = new Dictionary<string, ConfigurationAttribute>();

        public ConfigurationAttribute this[string name]
        {
            get
            {
                ConfigurationAttribute atributo;
                if (!atributos.TryGetValue(name, out atributo))
                {
                    atributo = new ConfigurationAttribute();
                    atributos.Add(name, atributo);
                }

                return atributo;
            }
        }
    }

    public class ConfigurationElementCollection : IEnumerable<ConfigurationElement>
    {
        private readonly List<ConfigurationElement> elementos = new List<ConfigurationElement>();

        public ConfigurationElement CreateElement(string elementTagName)
        {
            // The tag name is ignored and the element gets no schema-defined attributes or
            // defaults, unlike the real collection, which builds the element from the schema for
            // that tag.
            return new ConfigurationElement();
        }

        public void Add(ConfigurationElement element)
        {
            elementos.Add(element);
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            return elementos.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
