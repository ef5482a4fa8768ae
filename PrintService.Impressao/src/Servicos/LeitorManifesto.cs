/*
 * Reads the print manifest XML from the application's base directory into a DetalhesManifesto and
 * classifies it as Valido, Incompleto or NaoCarregado. Errors from reading or deserializing are
 * logged at debug level and reported as NaoCarregado with the exception message, rather than
 * thrown. ExisteArquivoManifesto checks the same path, so callers can test for the file before
 * reading it.
 */
using System;
using System.IO;
using System.Reflection;
using Belririx.Core.Dominio.Servicos.Xml;
using log4net;
using PrintService.Impressao.ObjetosDeValor;

namespace PrintService.Impressao.Servicos
{
    public class LeitorManifesto : ILeitorManifesto
    {
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IDeserializador deserializador;
        private const string MANIFESTO_IMPRESSAO = @"galnovan.impressao.manifest";

        public LeitorManifesto(IDeserializador deserializador)
        {
            this.deserializador = deserializador;
        }

        public DetalhesManifesto Ler()
        {
            var detalhes = new DetalhesManifesto();
            
            try
            {
                var manifestos = deserializador.DeserializarXml<Manifesto[]>(CaminhoArquivoManifesto(), null);
                // Manifestos is set before validation, so if deserialization yields null,
                // TrueForAll throws, the catch marks the result NaoCarregado, and Manifestos stays
                // null.
                detalhes.Manifestos = manifestos;
                // Valido only when every entry has both Usuario and Empresa; an empty array
                // also counts as Valido, because TrueForAll on no items is true.
                detalhes.StatusManifesto = Array.TrueForAll(manifestos, x => !string.IsNullOrEmpty(x.Usuario) && !string.IsNullOrEmpty(x.Empresa)) ? StatusManifesto.Valido : StatusManifesto.Incompleto;
            }
            catch (Exception ex)
            {
                logger.DebugFormat("ERRO AO LER O ARQUIVO DE MANIFESTO: {0}", ex);
                detalhes.StatusManifesto = StatusManifesto.NaoCarregado;
                detalhes.Mensagem = ex.Message;
            }

            return detalhes;
        }

        public bool ExisteArquivoManifesto()
        {
            return File.Exists(CaminhoArquivoManifesto());
        }

        private static string CaminhoArquivoManifesto()
        {
            // The path is built from the application's base directory, not the current working
            // directory, so it does not depend on where the process was started.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MANIFESTO_IMPRESSAO);
        }
    }
}
