/*
 * Connection settings contract: enumerable as strings, with a connection string, a keyed property
 * lookup and a TemConfiguracao flag.
 */
using System.Collections.Generic;

namespace Belririx.Core
{
    public interface IInformacoesAcessoABanco: IEnumerable<string>
    {
        string ConnectionString { get; }
        string ObterPropriedades(string chave);
        bool TemConfiguracao {get;}
    }
}
