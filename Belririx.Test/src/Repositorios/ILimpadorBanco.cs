/*
 * Contract for test cleaners that empty or drop listed tables of the session factory chosen by
 * key.
 */
using System.Data.SqlClient;
using Belririx.NHibernate;
using NHibernate;

namespace Belririx.Test.Repositorios
{
    public interface ILimpadorBanco
    {
        string DataBaseFactoryKey { get; set; }
        void LimparTabelas();
        void RemoverTabelas();
        void RemoverTabelaDaListaDeTabelas(string nome);
    }
}
