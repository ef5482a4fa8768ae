/*
 * Finds XML schema files embedded in an assembly for a release package and opens them. Resource
 * names are matched by prefix against "{assembly}.Schemas.{package}.{prefix}" or the variant with
 * an underscore before the package name. ObterStreamReaders opens a reader on each name found, and
 * callers own and must dispose those readers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using Belririx.Core._4._0.Dominio.Servicos.PacoteLiberacao;

namespace Belririx.Core._4._0.Helpers
{
    public class XmlSchemaHelper
    {
        private const string FormatoNomePadrao = "{0}.Schemas.{1}.{2}";
        private const string FormatoNomeComPastaIniciandoComNumero = "{0}.Schemas._{1}.{2}";

        public virtual List<string> ObterSchemaNames(IPacoteLiberacao pacoteLiberacao, IEnumerable<string> prefixosSchema, Assembly fromAssembly)
        {
            var schemasEmbebidos = fromAssembly.GetManifestResourceNames();

            // Takes the simple assembly name, which is the part of FullName before the first
            // comma.
            var nomeAssembly = fromAssembly.FullName.Substring(0, fromAssembly.FullName.IndexOf(","));
            var encontrados = new List<string>();
            foreach (var prefixoSchema in prefixosSchema)
            {
                foreach (var schemaEmbebido in schemasEmbebidos)
                {
                    if (schemaEmbebido.StartsWith(string.Format(FormatoNomePadrao, nomeAssembly, pacoteLiberacao.Nome, prefixoSchema)) ||
                        schemaEmbebido.StartsWith(string.Format(FormatoNomeComPastaIniciandoComNumero, nomeAssembly, pacoteLiberacao.Nome, prefixoSchema)))
                    {
                        encontrados.Add(schemaEmbebido);
                        // Keeps only the first resource, in manifest order, that matches each
                        // prefix. A prefix with no match is skipped silently.
                        break;
                    }
                }
            }

            // Throws only when no prefix matched at all.
            if (encontrados.Count == 0)
                throw new Exception("Erro obtendo schema names. Não foi possível carregar XmlSchema.");

            return encontrados;
        }

        public virtual IList<StreamReader> ObterStreamReaders(IPacoteLiberacao pacoteLiberacao, IEnumerable<string> prefixosProcCTe, Assembly fromAssembly)
        {
            return ObterSchemaNames(pacoteLiberacao, prefixosProcCTe, fromAssembly)
                .Select(arquivoSchema => new StreamReader(fromAssembly.GetManifestResourceStream(arquivoSchema)))
                .ToList();
        }
    }
}
