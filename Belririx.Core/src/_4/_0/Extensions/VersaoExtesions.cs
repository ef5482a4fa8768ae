/*
 * Reads assembly version strings from an AssemblyName or from a file path. The path overloads
 * first check that the file exists. They then read the file's AssemblyName through
 * AssemblyName.GetAssemblyName and format it either as the full version or as a short
 * Major.Minor.Build form.
 */
using System;
using System.IO;
using System.Reflection;
using Belririx.Core.Exceptions.BelririxCommons;

namespace Belririx.Core._4._0.Extensions
{
    public static class VersaoExtesions
    {
        public static string VersaoCurta(this AssemblyName assemblyName)
        {
            return assemblyName.Version.VersaoCurta();
        }

        public static string VersaoCurta(this Version version)
        {
            return Version.Parse($"{version.Major}.{version.Minor}.{version.Build}").ToString();
        }

        public static string VersaoCompleta(this AssemblyName assemblyName)
        {
            return assemblyName.Version.ToString();
        }

        public static string VersaoCurta(this string caminhoCompletoAssembly)
        {
            var assemblyName = ObterAssemblyName(caminhoCompletoAssembly);
            return assemblyName.VersaoCurta();
        }

        public static string VersaoCompleta(this string caminhoCompletoAssembly)
        {
            var assemblyName = ObterAssemblyName(caminhoCompletoAssembly);
            return assemblyName.VersaoCompleta();
        }

        private static AssemblyName ObterAssemblyName(string caminhoCompletoAssembly)
        {
            // A missing file raises the domain exception before GetAssemblyName tries to read
            // metadata from the path.
            if (!File.Exists(caminhoCompletoAssembly))
                throw new AssemblyNaoEncontradoException(caminhoCompletoAssembly);

            var assemblyName = AssemblyName.GetAssemblyName(caminhoCompletoAssembly);
            return assemblyName;
        }
    }
}
