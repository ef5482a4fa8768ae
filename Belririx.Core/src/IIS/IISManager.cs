/*
 * Sets up IIS for .NET 4.0 web applications. It creates application pools and virtual directories
 * through the ADSI metabase paths of site 1. On Windows major version 5 it then rewrites script
 * maps to the 4.0 framework; on later systems it binds the application to a pool instead. Creating
 * a pool also allows the 4.0 aspnet_isapi.dll in the ISAPI/CGI restriction list through
 * Microsoft.Web.Administration. CriarAppPool and CriarWebApplication only write failures to the
 * console and never rethrow.
 */
using System;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using System.IO;
using Microsoft.Win32;
using Microsoft.Web.Administration;
using System.Reflection;
using System.Collections.Generic;

namespace Belririx.Core.IIS
{
    public class IISManager
    {
        private const string ENDERECO_IIS = "IIS://Localhost/W3SVC/1";
        private const string ENDERECO_IIS_ROOT = "IIS://Localhost/W3SVC/1/Root";
        private const string ENDERECO_IIS_APP = "IIS://LocalHost/W3svc/1/Root/{0}";
        private const string ENDERECO_IIS_APPPOOL = "IIS://LocalHost/W3SVC/AppPools";

        private const string WebVirDirSchemaName = "IIsWebVirtualDir";

        //Aplicativo= A mesma coisa que aplicação. Ex: http://localhost/Aplicativo
        public static void CriarAppPool(string nomeAppPool, string tipoAppPool)
        {
            try
            {
                DirectoryEntry ent = new DirectoryEntry(ENDERECO_IIS_APPPOOL);

                // If a pool with the same name already exists, the method returns at once. Its
                // settings are not touched and the ISAPI restriction step is skipped.
                foreach (DirectoryEntry kid in ent.Children)
                {
                    if (kid.Name == nomeAppPool)
                        return;
                }

                DirectoryEntry appPool = ent.Children.Add(nomeAppPool, "IIsApplicationPool");

                appPool.Properties["ManagedRuntimeVersion"].Value = "v4.0";

                //Enable32BitAppOnWin64 - change to TRUE for x86 and FALSE for x64
                appPool.Properties["Enable32BitAppOnWin64"][0] = "true";

                //App Pool Identity Type
                //0=Local System,1=Local Service,2=Network Service,3=custom
                appPool.Properties["AppPoolIdentityType"][0] = "0";

                //Managed Pipeline Mode
                //0= integrated,1=classic
                appPool.Properties["managedPipelineMode"][0] = (tipoAppPool == "Integrated" ? 0 : 1);

                //Commit Changes to the IIS
                appPool.CommitChanges();
                // HabilitarIsapiCgi runs only after a new pool has been created and committed.
                ent.CommitChanges();
                HabilitarIsapiCgi();
            }
            catch (Exception ex)
            {
                // Any failure is written to the console and swallowed, so the caller gets no
                // signal that it happened.
                Console.WriteLine(ex);
            }
        }

        public static void CriarWebApplication(string nomeAplicacao, string apppool, string diretorioAplicacao)
        {
            Console.WriteLine("\nCreating virtual directory {0}/{1}, mapping the Root application to {2}:",
                ENDERECO_IIS_ROOT, nomeAplicacao, diretorioAplicacao);
            try
            {
                DirectoryEntry IIS = new DirectoryEntry(ENDERECO_IIS);
                DirectoryEntry RootVDir = IIS.Children.Find("Root", WebVirDirSchemaName);
                // The virtual directory is created under Root and made into an application by the
                // AppCreate call before its properties are committed.
                DirectoryEntry VDir = RootVDir.Children.Add(nomeAplicacao, WebVirDirSchemaName);

                VDir.Properties["Path"][0] = diretorioAplicacao;
                VDir.Properties["AccessScript"][0] = true;
                VDir.Properties["AppFriendlyName"][0] = nomeAplicacao;
                VDir.Properties["AppIsolated"][0] = "1";
                VDir.Invoke("AppCreate", new object[] { true });
                VDir.CommitChanges();

                // The site entry is committed after the new child. The OS version then decides the
                // next step: version 5 rewrites script maps, while later versions assign apppool.
                // On version 5 the apppool argument is not used.
                IIS.CommitChanges();

                //Define quais arquivos serão tratados pelo framework 4.0
                if (WinXPOu2003)
                    DefinirDotNet40(nomeAplicacao);
                else
                    AssociarAppPool(nomeAplicacao,apppool);

                Console.WriteLine(" Done.");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed in CriarWebApplication with the following exception: \n{0}", ex.Message);
            }
        }

        /// <summary>
        /// Acts only when the entry's schema class ends with VirtualDir; for any other entry
        /// nothing happens. AppCreate3 receives the pool name.
        /// </summary>
        public static void AssociarAppPool(string nomeAplicacao, string appPool)
        {
            string strPathForVdir = string.Format(ENDERECO_IIS_APP, nomeAplicacao);
            DirectoryEntry deIISObject = new DirectoryEntry(strPathForVdir);
            string VirDirSchemaClassName = deIISObject.SchemaClassName;

            if (VirDirSchemaClassName.EndsWith("VirtualDir"))
            {
                object[] args = { 0, appPool, true };
                deIISObject.Invoke("AppCreate3", args);
                deIISObject.Properties["AppIsolated"][0] = "2";
            }
        }

        /// <summary>
        /// Works late-bound through the ADSI moniker and reads ScriptMaps as an object array. In
        /// each entry the framework folder is swapped, so ...\v2.0.50727\aspnet_isapi.dll becomes
        /// ...\v4.0.30319\aspnet_isapi.dll. Entries without that folder are kept as they are, and
        /// SetInfo saves the result.
        /// </summary>
        public static void DefinirDotNet40(string nomeAplicacao)
        {
            object iis = Marshal.BindToMoniker(string.Format(ENDERECO_IIS_APP, nomeAplicacao));

            object[] vetIIS = (object[])iis.GetType().InvokeMember("ScriptMaps",
                BindingFlags.GetProperty | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, iis, null);

            for (int t = 0; t < vetIIS.Length; t++)
            {
                string newValue = vetIIS[t].ToString().Replace(@"\v2.0.50727\", @"\v4.0.30319\");
                vetIIS[t] = newValue;
            }

            iis.GetType().InvokeMember("ScriptMaps",
                BindingFlags.SetProperty | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, iis,
                new object[] {vetIIS});

            iis.GetType().InvokeMember("SetInfo",
                BindingFlags.InvokeMethod | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, iis, null);
        }

        /// <summary>
        /// Does nothing on Windows major version 5. Entries whose groupId contains "ASP.NET
        /// v4.0.30319" are switched to allowed. New entries are added only when no such entry
        /// exists: one for each Framework and Framework64 folder present under windir, so a machine
        /// with only the 32-bit folder gets a single entry. The one CommitChanges at the end saves
        /// everything.
        /// </summary>
        public static void HabilitarIsapiCgi()
        {
            if (WinXPOu2003)
                return;

            using (var servermgr = new ServerManager())
            {
                var config = servermgr.GetApplicationHostConfiguration();

                var isapiCgiRestrictionSection = config.GetSection("system.webServer/security/isapiCgiRestriction");
                var isapiCgiRestrictionCollection = isapiCgiRestrictionSection.GetCollection();

                //Buscando por uma entrada de que permite a execução do aspnet_isapi.dll do framework 4.0
                var listaConfigElement = new List<ConfigurationElement>();
                foreach (var item in isapiCgiRestrictionCollection)
                {
                    if (item.Attributes["groupId"].Value.ToString().Contains("ASP.NET v4.0.30319"))
                    {
                        listaConfigElement.Add(item);
                    }
                }
                if (listaConfigElement.Count > 0)
                {
                    foreach (var configElement in listaConfigElement)
                    {
                        // allowed is parsed as a bool, so only entries that are currently false
                        // get written.
                        if (!bool.Parse(configElement.Attributes["allowed"].Value.ToString()))
                            configElement.Attributes["allowed"].Value = "true";
                    }
                }
                else //Adicionando uma entrada para que permite a exevução do aspnet_isapi.dll do framework 4.0
                {
                    var windir = Environment.GetEnvironmentVariable("windir");
                    var path = string.Format("{0}\\Microsoft.NET\\Framework\\{1}", windir, "v4.0.30319");
                    var path64 = string.Format("{0}\\Microsoft.NET\\Framework64\\{1}", windir, "v4.0.30319");

                    if (Directory.Exists(path))
                        AdicionarRestricaoIsapiCgi(isapiCgiRestrictionCollection, path, "ASP.NET v4.0.30319");

                    if (Directory.Exists(path64))
                        AdicionarRestricaoIsapiCgi(isapiCgiRestrictionCollection, path64, "ASP.NET v4.0.30319");
                }

                servermgr.CommitChanges();
            }
        }
        
        /// <summary>
        /// Adds the element but does not save it; the caller's CommitChanges persists it. groupId
        /// and description both receive the same text.
        /// </summary>
        private static void AdicionarRestricaoIsapiCgi(ConfigurationElementCollection isapiCgiRestrictionCollection, string path, string groupId) 
        {
            var item = isapiCgiRestrictionCollection.CreateElement("add");
            item["path"] = Path.Combine(path, "aspnet_isapi.dll");
            item["allowed"] = true;
            item["groupId"] = groupId;
            item["description"] = groupId;

            isapiCgiRestrictionCollection.Add(item);
        }

        /// <summary>
        /// True for NT-family Windows with major version 5, which covers Windows 2000, XP and
        /// Server 2003. Every later version takes the ServerManager and app pool paths.
        /// </summary>
        private static bool WinXPOu2003
        {
            get
            {
                return (Environment.OSVersion.Platform == PlatformID.Win32NT
                    && Environment.OSVersion.Version.Major == 5);
            }
        }
    }
}
