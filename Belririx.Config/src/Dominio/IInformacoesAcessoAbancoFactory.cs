/*
 * Factory contract that returns database access information for a given system and NHibernate
 * version.
 */
using Belririx.Config.Enums;

namespace Belririx.Config.Dominio
{
    public interface IInformacoesAcessoABancoFactory
    {
        InformacoesAcessoABanco ObterInformacoesAcessoABanco(string sistema, NHibernateVersion nHibernateVersion);
    }
}
