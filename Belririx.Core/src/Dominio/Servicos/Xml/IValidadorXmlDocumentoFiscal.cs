/*
 * Declares bool validation of an XmlDocument plus a LstMsg list of string messages.
 */
using System.Collections.Generic;

namespace Belririx.Core.Dominio.Servicos.Xml
{
    public interface IValidadorXmlDocumentoFiscal
    {
        bool Validar(System.Xml.XmlDocument documentoXmlValidar);
        List<string> LstMsg { get; }
    }
}
