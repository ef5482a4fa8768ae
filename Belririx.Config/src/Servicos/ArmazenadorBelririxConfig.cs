/*
 * Stores a BelririxConfig object in a binary file and reads it back. Saving writes either to the
 * service's execution directory or to a Belririx folder under the machine-wide application data
 * folder, creating that folder if needed. Before the write, it copies any existing file to a
 * backup name. Loading prefers the execution directory when the file exists there, and records
 * that choice in IsCarregadoDiretorioSistema. Otherwise it reads from the application data folder,
 * or returns a new default object when no file exists. Deserialization goes through a nested
 * binder that limits which types may be resolved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Belririx.Config.Dominio;
using Belririx.Config.Interfaces;
using log4net;
using System.Reflection;

namespace Belririx.Config.Servicos
{
    public class ArmazenadorBelririxConfig : IArmazenadorBelririxConfig
    {
        /// <summary>
        /// The same file name is used for saving, for the backup source and for loading, so
        /// changing it moves all three.
        /// </summary>
        public const string ARQUIVO_CONFIGURACAO = "Belririx.Config";
        private const string ARQUIVO_CONFIGURACAO_BKP = "Belririx.Config.bkp";
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This path is built once per instance when the object is constructed, whichever
        /// constructor is used.
        /// </summary>
        private readonly string diretorioProgramData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Belririx");
        private readonly string diretorioExecucaoServico;
        public ArmazenadorBelririxConfig()
        {
            this.diretorioExecucaoServico = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Lets code in the same assembly point the execution directory somewhere other than the
        /// AppDomain base directory.
        /// </summary>
        internal ArmazenadorBelririxConfig(string diretorioExecucaoServico)
        {
            this.diretorioExecucaoServico = diretorioExecucaoServico;
        }

        /// <summary>
        /// Only the load path sets this, and only to true, so once a load finds the file in the
        /// execution directory it stays true for this instance.
        /// </summary>
        public bool IsCarregadoDiretorioSistema { get; private set; }

        public void Salvar(BelririxConfig belririxConfig, bool isSalvarDiretorioExecucaoServico)
        {
            string diretorioSalvar = VerificaDiretorioSalvarConfiguracao(isSalvarDiretorioExecucaoServico);

            // The backup must come first because SalvarArquivo opens the file with
            // FileMode.Create, which truncates the current contents.
            FazerBackup(diretorioSalvar);
            SalvarArquivo(belririxConfig, diretorioSalvar);
        }

        public BelririxConfig Carregar()
        {
            return CarregarArquivo();
        }

        private string VerificaDiretorioSalvarConfiguracao(bool isSalvarDiretorioExecucaoServico)
        {
            // True selects the execution directory and false selects the application data folder;
            // the load path never creates directories, only this save path does.
            string diretorioDesteAssembly = isSalvarDiretorioExecucaoServico ? this.diretorioExecucaoServico : this.diretorioProgramData;

            if (!Directory.Exists(diretorioDesteAssembly))
            {
                logger.DebugFormat("Diretório de configuração inexistente. Sendo criado em: {0}", diretorioDesteAssembly);
                Directory.CreateDirectory(diretorioDesteAssembly);
            }

            return diretorioDesteAssembly;
        }

        private string VerificaDiretorioCarregarConfiguracao()
        {
            // A null or empty execution directory skips straight to the application data folder
            // without touching the file system.
            if (!string.IsNullOrEmpty(diretorioExecucaoServico) && File.Exists(Path.Combine(diretorioExecucaoServico, ARQUIVO_CONFIGURACAO)))
            {
                this.IsCarregadoDiretorioSistema = true;
                return diretorioExecucaoServico;
            }
            else
            {
                return this.diretorioProgramData;
            }
        }

        /// <summary>
        /// Faz backup do arquivo de configuração atual.
        /// </summary>
        /// <param name="diretorioSalvar">Diretório onde será salvo o arquivo de configuração.</param>
        private void FazerBackup(string diretorioSalvar)
        {
            string arquivoBkp = Path.Combine(diretorioSalvar, ARQUIVO_CONFIGURACAO_BKP);
            string arquivoConfiguracaoOriginal = Path.Combine(diretorioSalvar, ARQUIVO_CONFIGURACAO);
            if (System.IO.File.Exists(arquivoConfiguracaoOriginal))
            {
                // Overwrite is true, so only the single most recent previous version is kept as
                // backup.
                System.IO.File.Copy(arquivoConfiguracaoOriginal, arquivoBkp, true);
            }
        }

        private void SalvarArquivo(BelririxConfig belririxConfig, string diretorioSalvar)
        {
            string arquivoCriptografado = Path.Combine(diretorioSalvar, ARQUIVO_CONFIGURACAO);

            logger.DebugFormat("Salvando arquivo de configuração em {0}.", arquivoCriptografado);
            using (FileStream fs = new FileStream(arquivoCriptografado, FileMode.Create))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, belririxConfig);
                fs.Close();

                logger.Debug("Arquivo salvo com sucesso");
            }
        }

        private BelririxConfig CarregarArquivo()
        {
            string diretorioCarregar = this.VerificaDiretorioCarregarConfiguracao();
            string arquivoCriptografado = System.IO.Path.Combine(diretorioCarregar, ARQUIVO_CONFIGURACAO);
            if (System.IO.File.Exists(arquivoCriptografado))
            {
                logger.DebugFormat("Carregando configuração de: {0}", arquivoCriptografado);

                using (FileStream fs = new FileStream(arquivoCriptografado, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Every type name read from the stream passes through BindToType before it is
                    // resolved.
                    BinaryFormatter bf = new BinaryFormatter { Binder = new BinderTiposConfiguracao() };
                    // If the root object is of another type the binder still admits, such as a
                    // string, the as cast yields null and null is returned.
                    BelririxConfig belririxConfig = bf.Deserialize(fs) as BelririxConfig;

                    fs.Close();

                    logger.Debug("Configuração carregada com sucesso");

                    return belririxConfig;
                }
            }
            else
            {
                // A missing file produces a fresh default instance and writes nothing to disk.
                return new BelririxConfig();
            }
        }

        /// <summary>
        /// The file holds only the configuration's own types, enums, text and numbers and the generic
        /// collections they are made of; any other type in it is refused.
        /// </summary>
        private sealed class BinderTiposConfiguracao : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError true, a type name that cannot be resolved raises an exception
                // instead of returning null.
                var tipo = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), true);
                // The namespace test admits any type in System.Collections.Generic, such as
                // List<T> or Dictionary<TKey,TValue>. Nullable<T> is matched through its generic
                // definition, because its namespace is System.
                if (tipo.Assembly == typeof(BinderTiposConfiguracao).Assembly
                    || tipo.IsPrimitive
                    || tipo.IsEnum
                    || tipo == typeof(string)
                    || tipo.Namespace == typeof(List<>).Namespace
                    || (tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    return tipo;
                }
                throw new SerializationException(string.Format("Tipo não permitido no arquivo de configuração: {0}", typeName));
            }
        }
    }
}
