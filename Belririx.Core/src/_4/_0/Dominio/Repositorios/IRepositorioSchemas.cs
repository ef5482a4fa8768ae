/*
 * Declares obtaining an XmlSchemaSet for an IPacoteLiberacao; RepositorioSchemas implements it
 * with a per-package cache.
 */
using System.Xml.Schema;
using Belririx.Core._4._0.Dominio.Servicos.PacoteLiberacao;

namespace Belririx.Core._4._0.Dominio.Repositorios
{
    public interface IRepositorioSchemas
    {
        XmlSchemaSet ObterXMLSchema(IPacoteLiberacao pacoteLiberacao);
    }
}
